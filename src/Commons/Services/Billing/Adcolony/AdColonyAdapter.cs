/*
 * Connects the AdColony rewarded video SDK to the billing flow, acting as both an ad video
 * provider and a billing service adapter. InitProvider registers the SDK callbacks and configures
 * the SDK with a custom user id built from the game code, store and user id. GetAvailableProduct
 * polls the zone status in a coroutine and, when a rewarded video is ready, builds a product whose
 * trade value grants the SDK's reward. BuyMarketProduct shows the video and keeps a pending result
 * that OnV4VCResult later fills with an order or an error. Results that arrive with no pending
 * purchase go out through PendingMarketOrder.
 */
using Commons.Models.Billing;
using Commons.Models.Billing.Orders;
using Commons.Models.Billing.Products;
using Commons.Models.Settings;
using Commons.Models.Stats;
using Commons.Models.TradeValues;
using Commons.Preferences;
using Commons.Services.Billing;
using Commons.Services.Unity;
using Commons.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Commons.Services.Billing.Adcolony
{
    /// <summary>
    /// Adapter for the AdColony downloaded asset "AdColony"
    /// </summary>
    public class AdColonyAdapter : IAdVideoProvider, IBillingServiceAdapter
    {
        private const string InvalidStatus = "invalid";
        private const string UnknownStatus = "unknown";
        private const string OffStatus = "off";
        private const string LoadingStatus = "loading";
        private const string ActiveStatus = "active";

        private AdVideoInfo info;
        /// <summary>
        /// Shared by every GetAvailableProduct call while a query is pending. The coroutine clears
        /// it after settling it, so the next call starts a fresh query.
        /// </summary>
        private AsyncResult<BillingProduct> getProductResult;
        /// <summary>
        /// The purchase waiting for a video result; OnV4VCResult settles and clears it.
        /// </summary>
        private AsyncResult<IMarketOrder> buyMarketResult;
        /// <summary>
        /// Upper bound, in one-second steps, on waiting for a zone to leave a pending status.
        /// </summary>
        private int timeOut = 5;

        public AdColonyAdapter()
        {
        }

        /// <summary>
        /// Dispatched when a pending orders are finish them
        /// </summary>
        public event Action<IMarketOrder> PendingMarketOrder;

        /// <summary>
        /// Dispatched when a dialog shown
        /// </summary>
        public event Action DialogPaymentsOpened;

        /// <summary>
        /// Gets or sets the coroutine runner
        /// </summary>
        /// <value>The coroutine runner.</value>
        public ICoroutineRunner CoroutineRunner { private get; set; }

        public void LateInit()
        {
        }

        public void InitProvider(AdVideoInfo info)
        {
            this.info = info;
            // The callbacks are assigned rather than added, so they replace any handlers set
            // earlier on the SDK.
            AdColony.OnVideoStarted = OnVideoStarted;
            AdColony.OnVideoFinished = OnVideoFinished;
            AdColony.OnV4VCResult = OnV4VCResult;
            AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;

            string store = "ANDROID";
            string appVersion = "version:" + GameSettings.Version;
            appVersion += ",store:google";
            string appId = GameSettings.AdColonyAppId;
            string[] zones = info.Zones.ToArray();
            // For example, game code "abc" and user id 42 give "ABC_ANDROID_42".
            string userId = string.Format("{0}_{1}_{2}", GameSettings.GameCodePmts.ToUpper(), store, GamePrefs.UserId);
            AdColony.SetCustomID(userId);
            AdColony.Configure(appVersion, appId, zones);
            Debug.LogFormat("AdColony configured for {0} with appVersion: '{1}', appId: '{2}', zones: '{3}'", userId, appVersion, appId, string.Join(", ", zones));
        }

        public AsyncResult<bool> InitProducts(IList<BillingProduct> products)
        {
            return new AsyncResult<bool>(true);
        }

        public bool ShowsMarketError()
        {
            return true;
        }

        public bool ShowsPaymentsError()
        {
            return false;
        }

        public AsyncResult<BillingProduct> GetAvailableProduct(string zone)
        {
            // A second call while a query is pending gets the same result object, and its zone
            // argument is never queried.
            if (this.getProductResult == null)
            {
                this.getProductResult = new AsyncResult<BillingProduct>();
                this.CoroutineRunner.Execute(WaitAndGetProduct(zone));
            }
            else
            {
                Debug.LogWarningFormat("Previous call to {0}.GetAvailableProduct() still pending. Using same asyncResult", GetType().Name);
            }

            return this.getProductResult;
        }

        private IEnumerator WaitAndGetProduct(string zone)
        {
            // Only unknown and loading count as still pending, so any other status ends the wait
            // early.
            string[] pendingStatus = new string[] { UnknownStatus, LoadingStatus };
            int accumulatedWaitingTime = 0;
            // The status is checked before each one-second wait. If a zone stays loading, waits
            // happen at counts 0 through 5, so the loop ends after six seconds with the count at
            // 6.
            while (pendingStatus.Contains(AdColony.StatusForZone(zone)) && accumulatedWaitingTime <= this.timeOut)
            {
                yield return new WaitForSeconds(1);
                accumulatedWaitingTime++;
            }

            Debug.LogFormat("Adcolony WaitAndGetProduct finish in {0} seconds", accumulatedWaitingTime);
            Debug.LogFormat("AdColony status for zone {0} is {1}", zone, AdColony.StatusForZone(zone));
            accumulatedWaitingTime = 0;
            yield return null;

            if (AdColony.IsV4VCAvailable(zone))
            {
                int amount = AdColony.GetV4VCAmount(zone);
                string name = AdColony.GetV4VCName(zone);
                Debug.LogFormat("AdColony video available with {0} {1} of reward", amount, name);

                // A reward becomes a product only when its name resolves to a StatUnit, because
                // the trade value grants that stat.
                StatUnit statUnit = StatUnit.GetByName(name);
                if (statUnit != null)
                {
                    AdColonyProduct product = GetProduct(name, amount, zone);
                    this.getProductResult.FillData(product);
                    // Cleared after settling, so the next GetAvailableProduct starts a new
                    // coroutine instead of reusing a finished result.
                    this.getProductResult = null;
                }
                else
                {
                    this.getProductResult.SetError("Invalid reward currency: " + name);
                    this.getProductResult = null;
                }
            }
            else
            {
                this.getProductResult.SetError("No AdColony video available");
                this.getProductResult = null;
            }
        }

        /// <summary>
        /// The id follows the same "adColony-{amount}-{name}" pattern that OnV4VCResult rebuilds
        /// from the reward. When IsAbsolute is set, the price is info.PriceInCents as is. Otherwise
        /// it is a per-unit price, so 2 with amount 50 gives 100. Without info, Currency and
        /// PriceInCents stay unset.
        /// </summary>
        private AdColonyProduct GetProduct(string name, int amount, string zone)
        {
            StatUnit statUnit = StatUnit.GetByName(name);
            var product = new AdColonyProduct();
            product.Id = string.Format("adColony-{0}-{1}", amount, name);
            product.Name = string.Format("AdColony {0} {1}", amount, name);
            product.Zone = zone;
            product.PayMethod = PaymentMethod.AdColony.Name;
            product.ProductType = name;
            product.Amount = amount;
            product.TradeValue = new UserStatTradeValue(statUnit, amount);
            if (this.info != null)
            {
                product.Currency = this.info.Currency;
                product.PriceInCents = this.info.IsAbsolute ? this.info.PriceInCents : this.info.PriceInCents * amount;
            }

            return product;
        }

        public AsyncResult<IMarketOrder> BuyMarketProduct(BillingProduct product)
        {
            // A purchase still waiting is failed before being replaced, because only one purchase
            // result can be pending at a time.
            if (this.buyMarketResult != null)
            {
                this.buyMarketResult.SetError("Another purchase started");
            }

            this.buyMarketResult = new AsyncResult<IMarketOrder>();

            // The cast requires a product built by this adapter; any other BillingProduct type
            // throws InvalidCastException.
            AdColonyProduct aCProduct = (AdColonyProduct)product;
            string zone = aCProduct.Zone;

            if (AdColony.IsV4VCAvailable(zone))
            {
                Debug.LogFormat("Showing AdColony video for zone {0} to {1}", zone, AdColony.GetCustomID());
                // The result is not settled here; it stays pending until the SDK calls
                // OnV4VCResult.
                AdColony.ShowV4VC(false, zone);
            }
            else
            {
                // Cleared, so a later video result is not taken by this finished purchase.
                AsyncResult<IMarketOrder> failed = this.buyMarketResult;
                this.buyMarketResult = null;
                failed.SetError("Ad video not available for zone " + aCProduct.Zone);
                return failed;
            }

            return this.buyMarketResult;
        }

        /// <summary>
        /// The order is built with no payments-side order, so its StatusCode is 0 and its OrderId
        /// comes from the market order.
        /// </summary>
        public AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, BillingProduct product, bool secure)
        {
            var billingOrder = new BillingOrder(product, marketOrder, null);
            return new AsyncResult<BillingOrder>(billingOrder);
        }

        public AsyncResult<bool> Consume(BillingOrder billingOrder)
        {
            return new AsyncResult<bool>(true);
        }

        private void OnVideoStarted()
        {
            Debug.Log("AdColony video started");
        }

        private void OnVideoFinished(bool adShown)
        {
            Debug.LogFormat("AdColony video finished. Ad shown: {0}", adShown);
        }

        /// <summary>
        /// Settles the pending purchase if there is one. The order carries a random 10-character
        /// pay method data string and a product rebuilt from the callback's reward with an empty
        /// zone.
        /// </summary>
        private void OnV4VCResult(bool success, string name, int amount)
        {
            if (this.buyMarketResult != null)
            {
                Debug.LogFormat("AdColony transaction result: {0} ({1} {2})", success, amount, name);
                if (success == true)
                {
                    string payMethodData = RandomHelper.GenerateRandomString(10);
                    string productId = string.Format("adColony-{0}-{1}", amount, name);
                    AdColonyProduct product = GetProduct(name, amount, string.Empty);
                    this.buyMarketResult.FillData(new AdColonyOrder(payMethodData, productId, product));
                    this.buyMarketResult = null;
                }
                else
                {
                    this.buyMarketResult.SetError("AdColony transaction failed");
                    this.buyMarketResult = null;
                }
            }
            else
            {
                // With no purchase waiting, a successful reward is still delivered through
                // PendingMarketOrder if anything subscribes. Failures are only logged.
                Debug.LogFormat("AdColony pending transaction result: {0} ({1} {2})", success, amount, name);
                if (success == true && this.PendingMarketOrder != null)
                {
                    string payMethodData = RandomHelper.GenerateRandomString(10);
                    string productId = string.Format("adColony-{0}-{1}", amount, name);
                    AdColonyProduct product = GetProduct(name, amount, string.Empty);
                    this.PendingMarketOrder(new AdColonyOrder(payMethodData, productId, product));
                }
            }
        }

        private void OnAdAvailabilityChange(bool available, string zone)
        {
            Debug.LogFormat("AdColony video availability change to {0} for zone {1}", available, zone);
        }
    }
}
