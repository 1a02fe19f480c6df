/*
 * Handles ad video providers set up from a list of AdVideoInfo. It reports how many providers are
 * active and asynchronously returns an available billing product.
 */
using System.Collections.Generic;
using Calnorex.Commons.Models.Billing.Products;
using Commons.Models.Billing;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;

namespace Calnorex.Commons.Services.Billing.Videos {
    public interface IAdVideoService {
        int ActiveProvidersCount { get; }
        void InitProviders(IList<AdVideoInfo> adVideos);
        AsyncResult<IBillingProduct> GetAvailableProduct();
    }
}
