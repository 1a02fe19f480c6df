namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Defines how to determine whether Zip64 extensions are required.
	/// </summary>
	public enum UseZip64
	{
		/// <summary>
		/// Without Zip64, sizes and offsets must fit zip's 32-bit header fields.
		/// </summary>
		Off,	// Jangan pakai ZIP64
		On,		// Always use ZIP64
		Dynamic,// Use ZIP64 as necessary
	}
}
