/*
 * Supplies a stream for a given zip entry and its name.
 */
namespace ICSharpCode.SharpZipLib.Zip
{
	public interface IDynamicDataSource
	{
		System.IO.Stream GetSource(ZipEntry entry, string name);
	}
}
