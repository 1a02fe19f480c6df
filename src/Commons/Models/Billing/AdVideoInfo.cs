using System.Collections.Generic;

namespace Commons.Models.Billing
{
	/// <summary>
	/// One ad video provider as configured: its zones in the order they are tried, and the price
	/// a watched video counts for (per reward unit unless IsAbsolute).
	/// </summary>
	public class AdVideoInfo
	{
		public string Provider { get; set; }

		public List<string> Zones { get; set; }

		/// <summary>
		/// Sets Zones from comma-separated ids, as the context gives them.
		/// </summary>
		public string ZoneIds
		{
			set { Zones = new List<string>(value.Split(',')); }
		}

		public string Currency { get; set; }

		public bool IsAbsolute { get; set; }

		public double PriceInCents { get; set; }
	}
}
