/*
 * Handles in-app purchases end to end. The product catalogue is fetched from the payments backend
 * through PaymentsConnector, mapped into BillingProduct objects, handed to every registered
 * adapter for initialisation, and cached in asyncProducts. Buy, notify, consume and error-display
 * calls are routed to the adapter keyed by the product's PayMethod string in Adapters. Each
 * adapter's PendingMarketOrder and DialogPaymentsOpened events are re-raised from this service
 * once AdaptersInit has wired them on the first GetProducts call. Changing or expiring the
 * promotion clears the cache, so the next GetProducts refetches promotion prices.
 */
using System;
using Commons.Backend;
using Commons.Daos.Pmts;
using Commons.Models.Billing;
using Commons.Models.OperationsContext;
using Commons.Models.Promotions;
using Commons.Services.TradeValues;
using Commons.Services.Unity;
using Commons.Services.Users;
using Commons.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PaymentMethod = Commons.Models.Billing.PaymentMethod;
using Commons.Models.Pmts;
using Commons.Models.Users;

namespace Commons.Services.Billing
{  
    public class BillingService : IBillingService
    {
        /// <summary>
        /// Cached catalogue result shared by GetProducts and GetProductById. Null means it was
        /// never fetched or has been invalidated, and a result holding an error is also replaced on
        /// the next GetProducts call.
        /// </summary>
        private AsyncResult<IList<BillingProduct>> asyncProducts = null;
        /// <summary>
        /// Makes AdaptersInit run once; without it every GetProducts call would attach another pair
        /// of handlers, and each adapter event would then be re-raised several times.
        /// </summary>
        private bool adaptersInitRun = false;
        private Promotion promotion;

        public event Action<IMarketOrder> PendingMarketOrder;
        public event Action DialogPaymentsOpened;

        /// <summary>
        /// Separator placed between the prefix and the message of a formatted pay error;
        /// GetErrorFormatted writes it and TryToGetPayError splits on it.
        /// </summary>
        private static string PAY_STATUS_ERROR_SPLITTER = "|Pay Status Error=";
        private static string PAY_CODE_ERROR_SPLITTER = "|Pay Code Error=";

        /// <summary>
        /// Dependencies are set from outside before LateInit or GetProducts is called, and this
        /// class reads them without null checks.
        /// </summary>
        public IPmtsTransactionDao PmtsTransactionDao { private get; set; }

        public IUserService UserService { private get; set; }

        public ITradeService TradeService { private get; set; }

        public ICoroutineRunner CoroutineRunner { private get; set; }
        
        public IPaymentsConnector PaymentsConnector { private get; set; }

        public SoundManager SoundManager { private get; set; }

        /// <summary>
        /// Keyed by payment method name. The routing methods below index it directly, so a
        /// PayMethod with no entry throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, IBillingServiceAdapter> Adapters { private get; set; }

        public Promotion Promotion
        {
            get { return promotion; }
            set
            {
                // The cache is cleared only on a real change: null to a promotion, a promotion to
                // null, or two promotions with different Name. Assigning a promotion with the same
                // Name as the current one keeps the cached products.
                if (promotion != null || value != null)
                {
                    if (promotion == null || value == null || promotion.Name != value.Name)
                    {
                        asyncProducts = null;
                    }
                }
                promotion = value;
            }
        }

        /// <summary>
        /// Runs before the first catalogue fetch, so each adapter's LateInit has completed before
        /// WaitAndInitProducts calls its InitProducts; the Desktop and Facebook adapters throw if
        /// that order is broken.
        /// </summary>
        private void AdaptersInit()
        {
            if (adaptersInitRun)
            {
                return;
            }
            adaptersInitRun = true;

            Debug.LogFormat("BillingService.LateInit adapters {0}", string.Join(", ", new List<IBillingServiceAdapter>(Adapters.Values).ConvertAll(a => a.GetType().Name).ToArray()));
            foreach (var adapter in Adapters.Values)
            {
                // Forwards adapter events through this service's own events; the null checks skip
                // raising when nobody has subscribed.
                adapter.PendingMarketOrder += order =>
                {
                    Debug.Log("Service PendingMarketOrder:" + order);
                    if (PendingMarketOrder != null)
                    {
                        Debug.Log("Adapter PendingMarketOrder:" + order);
                        PendingMarketOrder(order);
                    }
                };
                adapter.DialogPaymentsOpened += () =>
                {
                    if (DialogPaymentsOpened != null)
                    {
                        DialogPaymentsOpened();
                    }
                };

                adapter.LateInit();
            }
        }

        /// <summary>
        /// Starts the catalogue fetch in the background without waiting; later callers pick up the
        /// same cached result.
        /// </summary>
        public void LateInit()
        {
            // fire and forget call, just to initialize the products
            CoroutineRunner.Execute(WaitAndGetProducts());    
        }

        /// <summary>
        /// Polls once per frame until the fetch settles, and on failure tries once more with secure
        /// set to false; a second failure is only logged.
        /// </summary>
        private IEnumerator WaitAndGetProducts()
        {
            AsyncResult<IList<BillingProduct>> result = GetProducts();
            while (result.HasPendingResult)
            {
                yield return null;
            }
            if (result.HasError)
            {
                Debug.LogWarningFormat("First GetProducts attempt failed with error: {0}", result.Error);
                // A new fetch happens here because the cached result has an error, which makes
                // GetProducts replace it.
                result = GetProducts(false);
                while (result.HasPendingResult)
                {
                    yield return null;
                }
                if (result.HasError)
                {
                    Debug.LogWarningFormat("Second GetProducts attempt failed with error: {0}", result.Error);
                }
                else
                {
                    Debug.Log("Second GetProducts attempt was successful");
                }
            }
            else
            {
                Debug.Log("First GetProducts attempt was successful");
            }
        }
        
        public PmtsTransaction FindTransaction(string orderId, string productCode, PaymentMethod paymentMethod)
        {
            return PmtsTransactionDao.Find(orderId, productCode, paymentMethod);
        }

        public void CreateTransaction(PmtsTransaction transaction)
        {
            PmtsTransactionDao.Insert(transaction);
        }

        public void UpdateTransaction(PmtsTransaction transaction)
        {
            PmtsTransactionDao.Update(transaction);
        }

        /// <summary>
        /// Serves the product from the cached catalogue when the catalogue is loaded and contains
        /// the id. Otherwise (cache empty, pending, failed or id absent) it asks the connector for
        /// that single product and maps it, and that product is not added to the cache.
        /// </summary>
        public AsyncResult<BillingProduct> GetProductById(string productId, bool secure)
        {
            if (asyncProducts != null && asyncProducts.HasData)
            {
                BillingProduct product = FilterProductById(asyncProducts.Data, productId);
                if(product != null)
                {
                    return new AsyncResult<BillingProduct>(product);
                }
            }
            
            AsyncResult<PmtsProduct> asyncPmtsProduct = PaymentsConnector.GetProductById(productId, secure);
            return new AsyncResultWrapper<PmtsProduct, BillingProduct>(asyncPmtsProduct, MapProduct, null);
        }
        
        /// <summary>
        /// Returns the cached result when one exists and has not failed, even if it is still
        /// pending, so concurrent callers share a single fetch.
        /// </summary>
        public AsyncResult<IList<BillingProduct>> GetProducts(bool secure = true)
        {   
            AdaptersInit();

            // An expired promotion is dropped and the cache reset, forcing a refetch with prices
            // that carry no promotion.
            if (Promotion != null && Promotion.EndDate < DateTimeHelper.Current()) 
            {
                Promotion = null;
                asyncProducts = null;
            }

            if (asyncProducts == null || asyncProducts.HasError)
            {
                User pmtsUser = UserService.GetUser();

                AsyncResult<IList<PmtsProduct>> asyncPmtsProducts = PaymentsConnector.GetProducts(PaymentMethod.Default, "NONE", pmtsUser.TelrilorId, Promotion, secure);
                
                AsyncResult<IList<BillingProduct>> initProducts = new AsyncResultWrapper<IList<PmtsProduct>, IList<BillingProduct>>(asyncPmtsProducts, MapProducts, null);

                // This fresh result is returned at once, and WaitAndInitProducts fills it only
                // after every adapter has accepted the products.
                asyncProducts = new AsyncResult<IList<BillingProduct>>();

                // fire and forget call, we don't want to wait for initialization to resolve
                CoroutineRunner.Execute(WaitAndInitProducts(initProducts, asyncProducts));
            }
            
            return asyncProducts;
        }
        
        /// <summary>
        /// Status takes precedence over the code, and -1 means no code. Example: error "declined"
        /// with errorCode 2 gives "2|Pay Code Error=declined".
        /// </summary>
        public string GetErrorFormatted(string error, string status = null, int errorCode = -1)
        {
            if (!string.IsNullOrEmpty(status))
            {
                return string.Format("{0}{1}{2}", status, PAY_STATUS_ERROR_SPLITTER, error);
            }
            if (errorCode != -1)
            {
                return string.Format("{0}{1}{2}", errorCode.ToString(), PAY_CODE_ERROR_SPLITTER, error);
            }
            return error;
        }

        /// <summary>
        /// Yields the prefix (the status or code text), not the message. Example: "2|Pay Code
        /// Error=declined" splits into "2" and "declined", so payError is "2". With
        /// RemoveEmptyEntries, an empty prefix leaves only one part, and the method returns false.
        /// </summary>
        public bool TryToGetPayError(string error, out string payError)
        {
            string[] errorSplitted = error.Split(new string [] { PAY_STATUS_ERROR_SPLITTER }, StringSplitOptions.RemoveEmptyEntries);
            if (errorSplitted.Length>1) {
                payError = errorSplitted[0];
                return true;
            }

            errorSplitted = error.Split(new string[] { PAY_CODE_ERROR_SPLITTER }, StringSplitOptions.RemoveEmptyEntries);
            if (errorSplitted.Length > 1)
            {
                payError = errorSplitted[0];
                return true;
            }
            payError = null;
            return false;
        }

        /// <summary>
        /// Adapters initialise one after another with the mapped list. The first adapter error
        /// becomes the error of the shared result and the remaining adapters are skipped. Data is
        /// published only when all adapters succeed, and a fetch failure is copied across
        /// unchanged.
        /// </summary>
        IEnumerator WaitAndInitProducts(AsyncResult<IList<BillingProduct>> getProductsResult, AsyncResult<IList<BillingProduct>> initProductsResult)
        {
            while (getProductsResult.HasPendingResult)
            {
                yield return null;
            }
            if (getProductsResult.HasData)
            {
                foreach (IBillingServiceAdapter adapter in Adapters.Values)
                {
                    AsyncResult<bool> initAdapterResult = adapter.InitProducts(getProductsResult.Data);
                    while (initAdapterResult.HasPendingResult)
                    {
                        yield return null;
                    }
                    if (initAdapterResult.HasError)
                    {
                        initProductsResult.SetError(initAdapterResult.Error);
                        yield break;
                    }
                }
                initProductsResult.FillData(getProductsResult.Data);
            }
            else
            {
                initProductsResult.SetError(getProductsResult.Error);
            }
        }
        
        public bool ShowsMarketError(string payMethod)
        {
            return Adapters[payMethod].ShowsMarketError();
        }

        public bool ShowsPaymentsError(string payMethod)
        {
            return Adapters[payMethod].ShowsPaymentsError();
        }

        /// <summary>
        /// The order passes through unchanged, while errors are prefixed with the pay method.
        /// Example: method "X" failing with "timeout" reports "X: timeout".
        /// </summary>
        public AsyncResult<IMarketOrder> BuyMarketProduct(BillingProduct product)
        {
            AsyncResult<IMarketOrder> asyncOrder = Adapters[product.PayMethod].BuyMarketProduct(product);
            return new AsyncResultWrapper<IMarketOrder, IMarketOrder>(asyncOrder,
            o => o,
            s => string.Format("{0}: {1}", product.PayMethod, s));
        }

        public AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, BillingProduct product, bool secure)
        {
            return Adapters[product.PayMethod].NotifyPayments(marketOrder, product, secure);
        }

        /// <summary>
        /// Grants the product's trade value once, then increments and saves the user's TxCount only
        /// for payment methods flagged IsPaying. Credits products also play a sound.
        /// </summary>
        public void ProcessOrder(BillingOrder order)
        {
            TradeService.ProcessReward(order.Product.TradeValue, new BasicOperationContext(), 1);

            PaymentMethod paymentMethod = PaymentMethod.GetByName(order.Product.PayMethod);
            if (paymentMethod.IsPaying)
            {
                User pmtsUser = UserService.GetUser();
                pmtsUser.TxCount++;
                UserService.UpdateUser(pmtsUser);
            }

            if (order.Product.ProductType == "credits")
            {
                this.SoundManager.PlayNow(504);
            }
        }

        public AsyncResult<bool> Consume(BillingOrder billingOrder)
        {
            return Adapters[billingOrder.Product.PayMethod].Consume(billingOrder);
        }

        private BillingProduct FilterProductById(IList<BillingProduct> products, string productId)
        {
            foreach(BillingProduct product in products)
            {
                if(product.Id == productId)
                {
                    return product;
                }
            }
            return null;
        }

        /// <summary>
        /// Every mapped product gets the default payment method, so catalogue purchases route to
        /// Adapters[PaymentMethod.Default.Name]. Prices are in cents: Price 500 in USD gives
        /// PriceToShow "5" but FormattedPriceToShow "USD 5.00", and both follow the current
        /// culture's decimal separator.
        /// </summary>
        private BillingProduct MapProduct(PmtsProduct pmtsProduct)
        {
            return new BillingProduct
                        {
                            Id = pmtsProduct.Name,
                            IsPromotion = pmtsProduct.Promo,
                            PriceInCents = pmtsProduct.Price,
                            OrigPriceInCents = pmtsProduct.OrigPrice,
                            ProductType = pmtsProduct.Type,
                            Amount = pmtsProduct.Amount,
                            OrigAmount = pmtsProduct.OrigAmount,
                            Currency = pmtsProduct.Currency,
                            ExchangeUSD = pmtsProduct.ExchangeUSD,
                            AtlasName = GetAtlasName(pmtsProduct.Name),
                            CurrencyIcon = GetCurrencyIcon(pmtsProduct.Type),
                            PayMethod = PaymentMethod.Default.Name,
                            CurrencyCodeToShow = pmtsProduct.Currency,
                            PriceToShow = string.Format("{0}",pmtsProduct.Price / 100.0),
                            CurrencySymbolToShow = pmtsProduct.Currency,
                            FormattedPriceToShow = string.Format("{0} {1:0.00}",pmtsProduct.Currency, pmtsProduct.Price / 100.0)
            };
        }

        private IList<BillingProduct> MapProducts(IList<PmtsProduct> pmtsProducts)
        {
            List<BillingProduct> products = new List<BillingProduct>(pmtsProducts.Count);
            foreach (PmtsProduct pmtsProduct in pmtsProducts)
            {
                products.Add(MapProduct(pmtsProduct));
            }
            return products;
        }

        private string GetAtlasName(string name)
        {
            return "getMore";
        }

        /// <summary>
        /// An unrecognised or null type yields "none".
        /// </summary>
        private string GetCurrencyIcon(string type)
        {
            if ("coins".Equals(type))
            {
                return "coinNum";
            }

            if ("credits".Equals(type))
            {
                return "diamondNum";
            }
            return "none";
        }
    }
}
