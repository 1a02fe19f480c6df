/*
 * Ranks log levels from none at 0 to trace at 5 in declaration order.
 */
namespace DigitalOpus.MB.Core
{
	public enum MB2_LogLevel
	{
		none,
		error,
		warn,
		info,
		debug,
		trace
	}
}
