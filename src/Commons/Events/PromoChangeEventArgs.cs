using System;
using Commons.Models.Promotions;

namespace Commons.Events
{
	public class PromoChangeEventArgs : EventArgs
	{
		/// <summary>
		/// The promotion now in force; null when the promotion ended.
		/// </summary>
		public PromoChangeEventArgs(Promotion promotion)
		{
			Promotion = promotion;
		}

		public Promotion Promotion { get; private set; }
	}
}
