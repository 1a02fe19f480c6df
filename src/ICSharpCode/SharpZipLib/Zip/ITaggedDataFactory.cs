using ICSharpCode.SharpZipLib.Zip;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Reads count bytes from offset; the short tag is the extra-field header id.
	/// </summary>
	internal interface ITaggedDataFactory
	{
		/// <returns> A <see cref="ITaggedData">tagged value</see> read from input.</returns>
		ITaggedData Create(short tag, byte[] data, int offset, int count);
	}
}
