/*
 * Sets how thorough validation is: none, quick or robust.
 */
namespace DigitalOpus.MB.Core
{
	public enum MB2_ValidationLevel
	{
		none,
		quick,
		robust
	}
}
