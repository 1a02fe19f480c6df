/*
 * Shares ScanEventArgs with the completed-file handler but is a distinct delegate type.
 */
namespace ICSharpCode.SharpZipLib.Core
{
	public delegate void ProcessFileHandler(object sender, ScanEventArgs e);
}
