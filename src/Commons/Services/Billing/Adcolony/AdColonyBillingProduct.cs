using Commons.Models.Billing.Products;

namespace Commons.Services.Billing.Adcolony
{
    /// <summary>
    /// Represent a product from the web service for AdColony info
    /// </summary>
    public class AdColonyBillingProduct : BillingProduct
    {
        /// <summary>
        /// Parameterless constructor kept for creating the product without arguments.
        /// </summary>
        public AdColonyBillingProduct()
        {
        }

        /// <summary>
        /// Extra per-product setting carried with AdColony product data.
        /// </summary>
        public string V4VCID { get; set; }
    }
}
