/*
 * A single ad video source, set up from an AdVideoInfo and asked asynchronously for an available
 * billing product.
 */
using Calnorex.Commons.Models.Billing.Products;
using Commons.Models.Billing;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;

namespace Calnorex.Commons.Services.Billing.Videos {
    public interface IAdVideoProvider {
        void InitProvider(AdVideoInfo info);
        AsyncResult<IBillingProduct> GetAvailableProduct();
    }
}
