/*
 * Two directives, Retry and Abort, with implicit values zero and one.
 */
namespace Commons.Utils
{
	public enum FlowDirective
	{
		Retry, Abort 
	}
}
