namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// The kind of tests carried out.
	/// </summary>
	public enum TestOperation
	{
		/// <summary>
		/// First phase in declaration order, before any per-entry test.
		/// </summary>
		Initialising,
		
		/// <summary>       
		/// Setiap entri Header
		/// </summary>
		EntryHeader,
		
		/// <summary>
		/// Each <see cref="ZipEntry">entry's</see> data integrity.
		/// </summary>
		EntryData,
		
		/// <summary>
		/// Setiap Entry Lengkap.
		/// </summary>
		EntryComplete,
		
		/// <summary>
		/// Macam - macam test
		/// </summary>
		MiscellaneousTests,
		
		/// <summary>
		/// Last phase, after the per-entry and miscellaneous tests.
		/// </summary>
		Complete,
	}
}
