/*
 * Supplies a data stream and takes no arguments.
 */
namespace ICSharpCode.SharpZipLib.Zip
{
	public interface IStaticDataSource
	{
		System.IO.Stream GetSource();
	}
}
