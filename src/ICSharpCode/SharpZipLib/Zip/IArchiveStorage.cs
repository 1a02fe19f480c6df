/*
 * Storage contract for archive updates that reports its update mode. It supplies temporary, final,
 * copied or directly updatable streams and also supports disposal.
 */
using ICSharpCode.SharpZipLib;
using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
	public interface IArchiveStorage
	{
		FileUpdateMode UpdateMode {
			get;
		}
		Stream GetTemporaryOutput();
		Stream ConvertTemporaryToFinal();
		Stream MakeTemporaryCopy(Stream stream);
		Stream OpenForDirectUpdate(Stream stream);
		void Dispose();
	}
}
