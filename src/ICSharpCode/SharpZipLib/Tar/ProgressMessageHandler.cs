/*
 * Callback that receives the archive, the current entry and a message string instead of event
 * args.
 */
namespace ICSharpCode.SharpZipLib.Tar {
	public delegate void ProgressMessageHandler(TarArchive archive, TarEntry entry, string message);
}
