namespace Commons.Assets
{
	/// <summary>
	/// Where one asset bundle is downloaded from, as the web page passes it in UnityWebVars.
	/// Level stays null when the page gives none.
	/// </summary>
	public class AssetBundleRef
	{
		private readonly string url;
		private readonly uint crc;
		private readonly long size;
		private readonly int? level;

		public AssetBundleRef(string url, uint crc, long size, int? level)
		{
			this.url = url;
			this.crc = crc;
			this.size = size;
			this.level = level;
		}

		public override string ToString()
		{
			return string.Format("[AssetBundleRef: Url={0}, Crc={1}, Size={2}, Level={3}]", url, crc, size, level);
		}
	}
}
