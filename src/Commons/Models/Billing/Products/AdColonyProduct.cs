/*
 * Billing product for AdColony that adds a settable Zone string.
 */
using Commons.Services.Billing;

namespace Commons.Models.Billing.Products
{
	public class AdColonyProduct:BillingProduct
	{

		public AdColonyProduct ()
		{
		}


		public string Zone { get; set; }
	}
}
