namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Strategi mangatasi tes pelaporan.
	/// </summary>
	public enum TestStrategy
	{
		/// <summary>
		/// Stop tes setelah error berakir.
		/// </summary>
		FindFirstError,

		/// <summary>
		/// Test semua potensial error, setelah tes berakhir.
		/// </summary>
		FindAllErrors,
	}
}
