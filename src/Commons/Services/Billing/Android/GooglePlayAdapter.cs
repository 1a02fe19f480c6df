/*
 * Adapts the Google Play in-app billing plugin to the shared billing adapter interface by turning
 * the plugin's global callback events into AsyncResult completions. LateInit must run first,
 * because it initialises the plugin with the billing key and subscribes the private handlers.
 * InitProducts, BuyMarketProduct and Consume each store one pending AsyncResult in a field, start
 * the plugin call and return that result. The matching success or failure handler later completes
 * the result and clears the field, so a new request of that kind can start. Purchases reported by
 * an inventory query are raised through PendingMarketOrder.
 */
using System.Collections.Generic;
using Commons.Backend;
using Commons.Models.Billing;
using Commons.Models.Settings;
using Commons.Services.Users;
using Commons.Utils;

namespace Commons.Services.Billing.Android
{
    public class GooglePlayAdapter : IBillingServiceAdapter
    {
        /// <summary>
        /// Pending result of the current inventory query; only the query inventory handlers
        /// complete and clear it.
        /// </summary>
        private AsyncResult<bool> initProductsResult;
        /// <summary>
        /// Products from the last InitProducts call; the inventory success handler writes store
        /// prices into them, so InitProducts must run before that handler.
        /// </summary>
        private IList<BillingProduct> products;
        /// <summary>
        /// Pending purchase; while it is non-null, BuyMarketProduct refuses new purchases, and the
        /// purchase handlers complete and clear it.
        /// </summary>
        private AsyncResult<IMarketOrder> buyMarketResult;
        private AsyncResult<bool> consumeResult;

        public event System.Action<IMarketOrder> PendingMarketOrder;
        public event System.Action DialogPaymentsOpened;

        /// <summary>
        /// Write-only from outside; BuyMarketProduct reads the current user through it to build the
        /// payload.
        /// </summary>
        public IUserService UserService { private get; set; }
        public IPaymentsConnector PaymentsConnector { private get; set; }

        /// <summary>
        /// Call once before any request: the handlers are added with +=, so a second call would
        /// subscribe them twice and every event would be handled twice.
        /// </summary>
        public void LateInit()
        {
            GoogleIAB.init(GameSettings.SecureBillingKey);
            GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent += onPurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += onPurchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        }

        public AsyncResult<bool> InitProducts(IList<BillingProduct> products)
        {
            // A new query replaces any unfinished one: the old caller gets an error instead of
            // waiting forever, and later callbacks complete only the new result.
            if (initProductsResult != null)
            {
                initProductsResult.SetError("Another init products started");
            }

            initProductsResult = new AsyncResult<bool>();
            this.products = products;
            var productIds = new List<string>();
            // Only products paid through Google Play are queried; the others stay in products but
            // get no store price.
            foreach (var product in products)
            {
                if (product.PayMethod == PaymentMethod.GooglePlay.Name)
                {
                    productIds.Add(product.Id);
                }
            }

            var arrProductIds = productIds.ToArray();
            Debug.LogFormat(true, "Init Products: {0}", string.Join(",", arrProductIds));
            GoogleIAB.queryInventory(arrProductIds);
            return initProductsResult;
        }

        public bool ShowsMarketError()
        {
            return true;
        }

        public bool ShowsPaymentsError()
        {
            return false;
        }

        public AsyncResult<IMarketOrder> BuyMarketProduct(BillingProduct product)
        {
            // Only one purchase may be in flight; a second call gets a result that has already
            // failed, and the pending purchase is left untouched.
            if (buyMarketResult != null)
            {
                var errorPreviousPurchase = new AsyncResult<IMarketOrder>();
                errorPreviousPurchase.SetError("Previous purchase in progress");
                return errorPreviousPurchase;
            }

            buyMarketResult = new AsyncResult<IMarketOrder>();
            var user = UserService.GetUser();
            // The payload goes with the purchase to the store: user ids, price in cents, currency,
            // product type, the upper-cased game code, and Amount cast to long, so an Amount of
            // 500.0 is sent as 500.
            var developerPayload = new JSONObject();
            developerPayload.Add("v", user.TelrilorId);
            developerPayload.Add("uid", user.Id);
            developerPayload.Add("p", product.PriceInCents);
            developerPayload.Add("cc", product.Currency);
            developerPayload.Add("gcc", product.ProductType);
            developerPayload.Add("gc", GameSettings.GameCodePmts.ToUpper());
            developerPayload.Add("c", (long) product.Amount);
            var payloadString = developerPayload.ToString();
            Debug.LogFormat(true, "Going to purchase. ID:{0} payload:{1}", product.Id, payloadString);
            GoogleIAB.purchaseProduct(product.Id, payloadString);
            return buyMarketResult;
        }

        public AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, BillingProduct product, bool secure)
        {
            // The cast requires marketOrder to be a GooglePlayOrder, as built by the purchase
            // handler or raised through PendingMarketOrder; any other type throws
            // InvalidCastException.
            AsyncResult<PmtsOrder> pmtsOrderResult =
                PaymentsConnector.NotifyPayments((GooglePlayOrder) marketOrder, secure);
            // The wrapper turns the connector's PmtsOrder into a BillingOrder that also keeps the
            // product and the store order.
            return new AsyncResultWrapper<PmtsOrder, BillingOrder>(pmtsOrderResult,
                order => MapOrder(order, product, marketOrder), null);
        }

        private BillingOrder MapOrder(PmtsOrder pmtsOrder, BillingProduct product, IMarketOrder marketOrder)
        {
            return new BillingOrder(product, marketOrder, pmtsOrder);
        }


        public AsyncResult<bool> Consume(BillingOrder billingOrder)
        {
            // Same single-flight rule as purchases: a second consume fails at once.
            if (consumeResult != null)
            {
                var previousErrorConsume = new AsyncResult<bool>();
                previousErrorConsume.SetError("Previous consume in progress");
                return previousErrorConsume;
            }

            consumeResult = new AsyncResult<bool>();
            // Consumption is requested by the order's product id rather than by an order id.
            GoogleIAB.consumeProduct(billingOrder.Product.Id);
            return consumeResult;
        }

        private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
        {
            Debug.LogFormat(true, "purchaseCompleteAwaitingVerificationEvent. purchaseData: {0}, signature: {1}",
                purchaseData, signature);
        }

        private void onPurchaseSucceededEvent(GooglePurchase purchase)
        {
            // A purchase callback with nothing pending, for example one arriving after a failure
            // cleared the field, is logged and dropped.
            if (buyMarketResult == null)
            {
                Debug.LogError("Cannot process Google purchase because there is no pending buyMarketResult");
                return;
            }

            Debug.LogFormat(true, "onPurchaseSucceededEvent: {0}", purchase);

            if (buyMarketResult != null)
            {
                // The order keeps the store's order id, product id, raw purchase JSON and
                // signature, which NotifyPayments later passes to the connector.
                buyMarketResult.FillData(new GooglePlayOrder(purchase.orderId, purchase.productId, purchase.originalJson,
                    purchase.signature));
                buyMarketResult = null;
            }
        }

        private void onPurchaseFailedEvent(string error, int code)
        {
            Debug.LogFormat(true, "purchaseFailedEvent: {0} with code: {1}", error, code);

            if (buyMarketResult != null)
            {
                // Failure completes the pending purchase with the plugin's message; the numeric
                // code is only logged.
                buyMarketResult.SetError(error);
                buyMarketResult = null;
            }
        }

        private void consumePurchaseSucceededEvent(GooglePurchase purchase)
        {
            Debug.LogFormat(true, "consumePurchaseSucceededEvent: {0}", purchase);

            if (consumeResult != null)
            {
                consumeResult.FillData(true);
                consumeResult = null;
            }
        }

        private void consumePurchaseFailedEvent(string error)
        {
            Debug.LogFormat(true, "consumePurchaseFailedEvent: {0}", error);

            if (consumeResult != null)
            {
                consumeResult.SetError(error);
                consumeResult = null;
            }
        }

        private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            Debug.LogFormat(true, "queryInventorySucceededEvent");
            Prime31.Utils.logObject(purchases);
            // Each owned purchase that the query reports is raised as a pending order; when
            // nothing subscribes, it is skipped.
            foreach (var purchase in purchases)
            {
                if (PendingMarketOrder != null)
                {
                    PendingMarketOrder(
                        new GooglePlayOrder(purchase.orderId, purchase.productId, purchase.originalJson,
                            purchase.signature));
                }
            }

            foreach (var product in products)
            {
                // Prices are copied only for matching ids, and the first matching SKU wins.
                foreach (var sku in skus)
                {
                    if (product.Id == sku.productId)
                    {
                        product.CurrencyCodeToShow = sku.priceCurrencyCode;
                        // priceAmountMicros counts millionths of the currency unit, so 1990000
                        // becomes 1.99, formatted with the current culture.
                        product.PriceToShow = string.Format("{0}", sku.priceAmountMicros/1000000d);
                        product.CurrencySymbolToShow = sku.priceCurrencyCode;
                        product.FormattedPriceToShow = sku.price;
                        Debug.LogFormat("Show formatted price: {0} of {1}", product.FormattedPriceToShow, product);
                        break;
                    }
                }
            }

            // Prices are filled in before the init result completes, so the caller sees updated
            // products once it resolves.
            if (initProductsResult != null)
            {
                initProductsResult.FillData(true);
                initProductsResult = null;
            }
        }

        private void queryInventoryFailedEvent(string error)
        {
            Debug.LogFormat(true, "queryInventoryFailedEvent: {0}", error);

            if (initProductsResult != null)
            {
                initProductsResult.FillData(true);
                initProductsResult = null;
            }
        }

        private void billingSupportedEvent()
        {
            Debug.LogFormat(true, "billingSupportedEvent");
        }

        private void billingNotSupportedEvent(string error)
        {
            Debug.LogErrorFormat("billingNotSupportedEvent: {0}", error);
        }
    }
}
