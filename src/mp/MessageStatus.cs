/*
 * Four message states with explicit values from zero through three.
 */
namespace mp
{
	public enum MessageStatus
	{
		NotSent = 0,
		Pending = 1,
		Billed = 2,
		Failed = 3
	}
}
