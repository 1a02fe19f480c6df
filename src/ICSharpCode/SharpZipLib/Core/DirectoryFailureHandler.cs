/*
 * Handler signature taking a sender and ScanFailureEventArgs.
 */
namespace ICSharpCode.SharpZipLib.Core
{
	public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);
}
