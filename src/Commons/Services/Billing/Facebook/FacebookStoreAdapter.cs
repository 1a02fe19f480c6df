/*
 * Buys products through the platform's "pay" dialog opened via FBAdapter, passing the product id,
 * the secure payments server URL and the name of BillingService's active promotion. The dialog
 * reply is turned into a map. On success an order is built from its order_id; otherwise the error
 * text is tagged with error_code or status through BillingService.GetErrorFormatted, so
 * TryToGetPayError can extract it later. DialogPaymentsOpened is raised before the dialog opens,
 * and BillingService forwards it. Notification and consumption succeed immediately, and LateInit
 * must precede InitProducts.
 */
using Commons.Backend;
using Commons.Models.Billing;
using Commons.Models.Settings;
using Commons.Services.Social.FacebookAdapters;
using Commons.Services.Unity;
using Commons.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Commons.Services.Billing.Facebook
{
    public class FacebookStoreAdapter : IBillingServiceAdapter
    {
        private bool lateInitRun = false;

        public event Action<IMarketOrder> PendingMarketOrder;
        public event Action DialogPaymentsOpened;
        public ICoroutineRunner CoroutineRunner { private get; set; }
        public IPaymentsConnector PaymentsConnector { private get; set; }
        public IFacebookAdapter FBAdapter { private get; set; }
        public IBillingService BillingService { private get; set; }

        public void LateInit()
        {
            lateInitRun = true;
        }

        public AsyncResult<bool> InitProducts(IList<BillingProduct> products)
        {
            if (!lateInitRun)
            {
                throw new InvalidOperationException("InitProducts was called before LateInit");
            }
            return new AsyncResult<bool>(true);
        }

        public bool ShowsMarketError()
        {
            return false;
        }

        public bool ShowsPaymentsError()
        {
            return false;
        }

        /// <summary>
        /// The result stays pending until the dialog calls back; a null order means failure, and
        /// the possibly formatted error is stored.
        /// </summary>
        public AsyncResult<IMarketOrder> BuyMarketProduct(BillingProduct product)
        {
            AsyncResult<IMarketOrder> asyncResult = new AsyncResult<IMarketOrder>();
            ShowDialogPayments(product, (FacebookMarketOrder order, string error) =>
            {
                if(order == null)
                {
                    asyncResult.SetError(error);
                }
                else
                {
                    asyncResult.FillData(order);
                }
            });
            return asyncResult;
        }

        public AsyncResult<BillingOrder> NotifyPayments(IMarketOrder marketOrder, BillingProduct product, bool secure)
        {
            return new AsyncResult<BillingOrder>(new BillingOrder(product, marketOrder, null));
        }

        public AsyncResult<bool> Consume(BillingOrder billingOrder)
        {
            return new AsyncResult<bool>(true);
        }

        private void ShowDialogPayments(BillingProduct product, Action<FacebookMarketOrder, string> completionHandler = null)
        {
            // Raised before the dialog is shown, so listeners react before any user input.
            if(DialogPaymentsOpened != null)
            {
                DialogPaymentsOpened();
            }

            // See docs at https://developers.facebook.com/docs/games/payments/implementation
            Dictionary<string, string> dialogParams = new Dictionary<string, string>();
            dialogParams.Add("action", "purchaseitem");
            dialogParams.Add("server_url", GameSettings.PmtsBaseSiteSecureUrl);
            dialogParams.Add("product_code", product.Id);

            // The promotion key is always sent, with a null value when no promotion is active.
            string promotionName = null;
            if(BillingService.Promotion != null)
            {
                promotionName = BillingService.Promotion.Name;
            }
            dialogParams.Add("promotion", promotionName);

            FBAdapter.ShowDialog("pay", dialogParams, (data, error) =>
            {
                FacebookMarketOrder order = null;

                IDictionary result;
                // If the reply cannot be read as a map, order stays null and the dialog's original
                // error is passed on unchanged, even when that error is null or empty.
                if (TryGetResultMap(data, out result))
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        // order_id goes through Int64, so both numeric strings and numbers are
                        // accepted; a numeric 1234 becomes "1234", while non-numeric text throws
                        // inside the callback.
                        order = new FacebookMarketOrder(Convert.ToInt64(result["order_id"]).ToString(), product);
                    }
                    else if (result["error_code"] != null)
                    {
                        error = BillingService.GetErrorFormatted(error, null, Convert.ToInt32(result["error_code"]));
                    }
                    else if (result["status"] != null)
                    {
                        error = BillingService.GetErrorFormatted(error, (string)result["status"]);
                    }
                }

                if(completionHandler != null)
                {
                    completionHandler(order, error);
                }


            });
        }

        /// <summary>
        /// A string is parsed as JSON, a JSONObject is mapped through JSONHelper.Map, and an
        /// IDictionary is used as is. Null or any other type is logged and returns false with a
        /// null result.
        /// </summary>
        private bool TryGetResultMap(object data, out IDictionary result)
        {
            if (data != null)
            {
                if (data is string || data is JSONObject)
                {
                    if (data is string)
                    {
                        data = JSONObject.Parse((string)data);
                    }
                    result = JSONHelper.Map((JSONObject)data);
                    return true;
                }
                else if (data is IDictionary)
                {
                    result = (IDictionary)data;
                    return true;
                }
            }
            Debug.Log("Unexpected Type of result data");
            result = null;
            return false;
        }
    }
}
