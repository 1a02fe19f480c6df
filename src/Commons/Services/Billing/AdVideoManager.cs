/*
 * Picks the first rewarded ad video that a configured provider can offer, and passes its purchase
 * on to the billing facade. InitProviders stores the ad video entries and initialises each
 * provider that Providers names. GetAvailableProduct then runs a coroutine that goes through the
 * entries in list order, and through each entry's zones in order, waiting frame by frame for each
 * provider's answer. The first answer with data fills the result. Providers and CoroutineRunner
 * must be set before either call.
 */
using Commons.Game.Facades;
using Commons.Models.Billing;
using Commons.Models.Billing.Products;
using Commons.Services.Unity;
using Commons.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Commons.Services.Billing
{
    /// <summary>
    /// Ad video manager.
    /// </summary>
    public class AdVideoManager
    {
        /// <summary>
        /// Ad video entries in priority order. The field stays null until InitProviders runs, and
        /// WaitAndGetProduct reports that as an error.
        /// </summary>
        private IList<AdVideoInfo> adVideos;

        public AdVideoManager()
        {
        }

        /// <summary>
        /// Gets or sets the billing facade
        /// </summary>
        /// <value>The billing facade</value>
        public BillingFacade BillingFacade { private get; set; }

        /// <summary>
        /// Gets or sets the coroutine runner.
        /// </summary>
        /// <value>The coroutine runner.</value>
        public ICoroutineRunner CoroutineRunner { private get; set; }

        /// <summary>
        /// Gets or sets the providers.
        /// </summary>
        /// <value>The providers.</value>
        public Dictionary<string, IAdVideoProvider> Providers { private get; set; }

        /// <summary>
        /// Counts the stored entries, including those whose provider name has no match in
        /// Providers, so it can exceed the number of providers actually initialised.
        /// </summary>
        public int ActiveProvidersCount
        {
            get
            {
                return this.adVideos == null ? 0 : this.adVideos.Count;
            }
        }

        public void InitProviders(IList<AdVideoInfo> adVideos)
        {
            // A null list becomes empty, so later lookups fail with "No adVideo available" instead
            // of the not-initialised error.
            this.adVideos = adVideos ?? new List<AdVideoInfo>();
            Debug.LogFormat("Init adVideo providers: {0}", string.Join(", ", this.adVideos.Select(x => x.Provider).ToArray()));
            foreach (AdVideoInfo info in this.adVideos)
            {
                IAdVideoProvider provider;
                if (Providers.TryGetValue(info.Provider, out provider))
                {
                    provider.InitProvider(info);
                }
            }
        }

        public AsyncResult<BillingProduct> GetAvailableProduct()
        {
            var result = new AsyncResult<BillingProduct>();
            // The result is returned at once and filled later by the coroutine, so callers must
            // wait on it.
            this.CoroutineRunner.Execute(WaitAndGetProduct(result));
            return result;
        }

        private IEnumerator WaitAndGetProduct(AsyncResult<BillingProduct> result)
        {
            // The field is read once, so the walk keeps the list present at the start even if
            // InitProviders replaces it while the coroutine waits.
            IList<AdVideoInfo> adVideos = this.adVideos;
            if (adVideos == null)
            {
                result.SetError("AdVideoManager providers not initialized");
                yield break;
            }

            foreach (AdVideoInfo info in adVideos)
            {
                IAdVideoProvider provider;
                if (Providers.TryGetValue(info.Provider, out provider))
                {
                    Debug.LogFormat("Ad video found with provider {0} find zones", info.Provider);
                    foreach (string zone in info.Zones)
                    {
                        AsyncResult<BillingProduct> providerResult = provider.GetAvailableProduct(zone);
                        // Waits one frame at a time until the provider settles. An error result
                        // has no data, so the walk falls through to the next zone.
                        while (providerResult.HasPendingResult)
                        {
                            yield return null;
                        }

                        if (providerResult.HasData)
                        {
                            Debug.LogFormat("Ad video found with provider {0} in zone {1}", info.Provider, zone);
                            result.FillData(providerResult.Data);
                            yield break;
                        }
                    }
                }
            }

            result.SetError("No adVideo available");
        }

        public AsyncResult<BillingOrder> BuyProduct(BillingProduct product)
        {
            return this.BillingFacade.BuyProduct(product);
        }
    }
}
