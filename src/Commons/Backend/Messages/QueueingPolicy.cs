/*
 * Names three queueing choices, Last, FirstIfAble and First, with no behavior attached here.
 */
namespace Commons.Backend.Messages
{
	public enum QueueingPolicy
	{
		Last,
		FirstIfAble,
		First
	}
}
