/*
 * Event handler signature taking a sender and ScanEventArgs.
 */
namespace ICSharpCode.SharpZipLib.Core
{
	public delegate void CompletedFileHandler(object sender, ScanEventArgs e);
}
