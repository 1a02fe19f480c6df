/*
 * Ad video provider: set up with AdVideoInfo, then asked for an async product per zone.
 */
using Commons.Models.Billing;

namespace Commons.Services.Billing
{
    public interface IAdVideoProvider
    {
        void InitProvider(AdVideoInfo info);

        Commons.Utils.AsyncResult<BillingProduct> GetAvailableProduct(string zone);
    }
}
