/*
 * Compression method ids with explicit numeric values rather than sequential ordinals.
 */
namespace ICSharpCode.SharpZipLib.Zip
{
	public enum CompressionMethod
	{
		Stored = 0,

		Deflated = 8,
		
		Deflate64 = 9,
		
		BZip2 = 11,
		
		WinZipAES = 99,
	}
}
