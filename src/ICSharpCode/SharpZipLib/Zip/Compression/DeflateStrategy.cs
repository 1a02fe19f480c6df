namespace ICSharpCode.SharpZipLib.Zip.Compression
{
	/// <summary>
	/// Deflate strategi konstanta mengarahkan bagaimana terbaik cara mengkompresi data
	/// </summary>
	public enum DeflateStrategy
	{
		/// <summary>
		/// Numbering matches zlib's strategy constants; keep these values unchanged.
		/// </summary>
		Default  = 0,
		Filtered = 1,
		HuffmanOnly = 2
	}
}
