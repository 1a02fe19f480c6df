/*
 * Callback signature that reports progress as a message plus a float amount.
 */
namespace DigitalOpus.MB.Core
{
	public delegate void ProgressUpdateDelegate(string msg, float progress);
}
