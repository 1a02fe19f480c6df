/*
 * Billing adapter for PIN orders, where no store purchase takes place on the device. InitProducts,
 * BuyMarketProduct and Consume return results that are already complete, and a purchase only
 * packages the product id with the current user's ids and email. NotifyPayments sends that order
 * to the payments connector. MapOrder then checks the response signature and turns its product
 * type into a trade value and a newly built BillingProduct.
 */
using System;
using System.Collections.Generic;
using Commons.Backend;
using Commons.Models.Billing;
using Commons.Models.Settings;
using Commons.Models.Social;
using Commons.Models.Stats;
using Commons.Models.TradeValues;
using Commons.Models.Users;
using Commons.Services.Social;
using Commons.Utils;

namespace Commons.Services.Billing.Pin
{
    public class CalnorexPinAdapter : IBillingServiceAdapter
    {
        /// <summary>
        /// Public field rather than an injected property; BuyMarketProduct needs it set to read the
        /// current user and credentials.
        /// </summary>
        public IAuthenticationService AuthenticationService;

        public event Action<IMarketOrder> PendingMarketOrder;
        public event Action DialogPaymentsOpened;

        public IPaymentsConnector PaymentsConnector { private get; set; }

        public void LateInit()
        {
        }

        public AsyncResult<bool> InitProducts(IList<BillingProduct> products)
        {
            return new AsyncResult<bool>(true);
        }

        public bool ShowsMarketError()
        {
            return false;
        }

        public bool ShowsPaymentsError()
        {
            return true;
        }

        public AsyncResult<IMarketOrder> BuyMarketProduct(BillingProduct product)
        {
            User user = AuthenticationService.GetCurrentUser();
            Credentials credentials = AuthenticationService.GetCurrentCredentials();
            // Missing credentials and an empty email both send an empty string.
            string email = credentials == null || string.IsNullOrEmpty(credentials.Email)
                ? string.Empty
                : credentials.Email;
            return new AsyncResult<IMarketOrder>(new CalnorexPinOrder(product.Id, user.Id, user.TelrilorId, email));
        }

        public AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, BillingProduct product, bool secure)
        {
            // The cast requires the CalnorexPinOrder built by BuyMarketProduct.
            AsyncResult<PmtsPinOrder> pmtsPinOrderResult =
                PaymentsConnector.NotifyPayments((CalnorexPinOrder) marketOrder, secure);
            return new AsyncResultWrapper<PmtsPinOrder, BillingOrder>(pmtsPinOrderResult,
                order => MapOrder(order, product), null);
        }

        private BillingOrder MapOrder(PmtsPinOrder pmtsOrder, BillingProduct product)
        {
            Debug.Log("Prepare Pin Purchased");

            // The signature covers product type and product id joined by a pipe, for example
            // "GRANA|123"; a mismatch throws before any trade value is built.
            var stringToVerify = pmtsOrder.ProductType + "|" + pmtsOrder.ProductId;
            if (!VerifyData(stringToVerify, pmtsOrder.Sig2))
            {
                Debug.Log("Invalid data signed");
                throw new Exception("Pin Adapter: Invalid data signed");
            }

            ITradeValue tradeValue = null;

            // PRODUCT grants an item decoded from the product id, while GRANA and OURO grant
            // ProductAmmount of Credits or Coins; any other type leaves tradeValue null and the
            // order is still built.
            if ("PRODUCT".Equals(pmtsOrder.ProductType))
            {
                Debug.Log("Es producto");
                // For product id "x_42_open" the action is "open" and the grid item is 42.
                tradeValue = new ItemInteractTradeValue(GetActionItem(pmtsOrder.ProductId), 1, 100,
                    new[] {GetGridItem(pmtsOrder.ProductId.ToString())});
            }
            else if ("GRANA".Equals(pmtsOrder.ProductType))
            {
                Debug.Log("Es Credits");
                tradeValue = new UserStatTradeValue(StatUnit.Credits, pmtsOrder.ProductAmmount);
            }
            else if ("OURO".Equals(pmtsOrder.ProductType))
            {
                Debug.Log("Es Ouro");
                tradeValue = new UserStatTradeValue(StatUnit.Coins, pmtsOrder.ProductAmmount);
            }

            Debug.Log("Despacho purchaseSucceededEvent " + pmtsOrder.ProductType);
            var billingOrder = GetBillingOrder(pmtsOrder, tradeValue);
            return billingOrder;
        }

        public AsyncResult<bool> Consume(BillingOrder billingOrder)
        {
            return new AsyncResult<bool>(true);
        }

        private bool VerifyData(string signedData, string signature)
        {
            var hash = CryptoHelper.ComputeMd5(signedData);
            // True when the hash of signedData equals the signature, ignoring case.
            return hash.Equals(signature, StringComparison.InvariantCultureIgnoreCase);
        }

        private int GetGridItem(string id)
        {
            // Second underscore-separated part as an int: "a_7" gives 7 and "a" gives 0; a
            // non-numeric part makes int.Parse throw.
            var result = id.Split('_');

            return result.Length > 1 ? int.Parse(result[1]) : 0;
        }

        private string GetActionItem(string id)
        {
            // Third part, or empty when there are fewer than three: "a_7_b" gives "b".
            var result = id.Split('_');

            return result.Length > 2 ? result[2] : string.Empty;
        }

        private BillingOrder GetBillingOrder(PmtsPinOrder response, ITradeValue tradeValue)
        {
            // The product is built from the response: items get Amount 0 and the item Type, stats
            // get the delta and the unit name, and a null tradeValue matches neither branch.
            var billingProduct = new BillingProduct();
            if (tradeValue is ItemInteractTradeValue)
            {
                var itemInteractTradeValue = (ItemInteractTradeValue) tradeValue;
                billingProduct.Amount = 0;
                billingProduct.ProductType = itemInteractTradeValue.Type;
            }
            else if (tradeValue is UserStatTradeValue)
            {
                var userStatTradeValue = (UserStatTradeValue) tradeValue;
                billingProduct.Amount = userStatTradeValue.Delta;
                billingProduct.ProductType = userStatTradeValue.Unit.Name;
            }

            billingProduct.TradeValue = tradeValue;
            // Name and Id are both "PIN-" plus the response's product id, with zero price in USD
            // and the PIN pay method.
            billingProduct.Name = "PIN-" + response.ProductId;
            billingProduct.Id = billingProduct.Name;
            billingProduct.PriceInCents = 0.0;
            billingProduct.Currency = "USD";
            billingProduct.PayMethod = PaymentMethod.Pin.Name;
            // A PIN has no store order, so the market order is null and the response status code
            // is passed along.
            var billingOrder = new BillingOrder(billingProduct, null, response, response.StatusCode);
            return billingOrder;
        }
    }
}
