/*
 * Same ScanFailureEventArgs signature as the directory failure handler, but a distinct type.
 */
namespace ICSharpCode.SharpZipLib.Core
{
	public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);
}
