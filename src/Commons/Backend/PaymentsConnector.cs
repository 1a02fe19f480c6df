/*
 * Sends billing requests to the payment backend and turns its JSON replies into product and order
 * objects. Each public method creates an AsyncResult, passes a private iterator to the
 * CoroutineRunner and returns that same result object. The iterator builds a form and starts an
 * HttpPost. It then yields until the request's worker thread sets isDone, and finally either
 * passes parsed data to FillData or reports a message through SetError. The secure flag only
 * chooses between the plain and the secure URL that GameSettings holds for each endpoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Commons.Backend.Rest;
using Commons.Models.Billing;
using Commons.Models.Promotions;
using Commons.Models.Settings;
using Commons.Services.Billing;
using Commons.Services.Unity;
using Commons.Utils;
using Debug=Commons.Debug;

namespace Commons.Backend
{
    public class PaymentsConnector : IPaymentsConnector
    {
        /// <summary>
        /// Every request method calls Execute on this, so it must be assigned first; left unset,
        /// any call throws NullReferenceException.
        /// </summary>
        public ICoroutineRunner CoroutineRunner { private get; set; }

        public AsyncResult<PmtsProduct> GetProductById(string productId, bool secure)
        {
            AsyncResult<PmtsProduct> asyncResult = new AsyncResult<PmtsProduct>();
            // The coroutine writes into this same object, so its data or error is present only
            // once the coroutine has run to its end.
            CoroutineRunner.Execute(WaitAndGetProductById(asyncResult, productId, secure));
            return asyncResult;
        }

        /// <summary>
        /// Promotion may be null. In that case no promotion field is sent, and the form carries
        /// only game code, platform, method, country and telrilorId.
        /// </summary>
        public AsyncResult<IList<PmtsProduct>> GetProducts(PaymentMethod paymentMethod, string country, long telrilorId, Promotion promotion, bool secure)
        {
            AsyncResult<IList<PmtsProduct>> asyncResult = new AsyncResult<IList<PmtsProduct>>();
            CoroutineRunner.Execute(WaitAndGetProducts(asyncResult, paymentMethod, country, telrilorId, promotion, secure));
            return asyncResult;
        }

        public AsyncResult<PmtsOrder> NotifyPayments(GooglePlayOrder order, bool secure)
        {
            AsyncResult<PmtsOrder> asyncResult = new AsyncResult<PmtsOrder>();
            CoroutineRunner.Execute(WaitAndNotifyPayments(asyncResult, order, secure));
            return asyncResult;
        }

        /// <summary>
        /// The BillingProduct supplies the currency, type, price and amount fields that the Google
        /// Play form does not send.
        /// </summary>
        public AsyncResult<PmtsOrder> NotifyPayments(AppleStoreOrder order, BillingProduct product, bool secure)
        {
            AsyncResult<PmtsOrder> asyncResult = new AsyncResult<PmtsOrder>();
            CoroutineRunner.Execute(WaitAndNotifyPayments(asyncResult, order, product, secure));
            return asyncResult;
        }

        /// <summary>
        /// PIN orders produce a PmtsPinOrder rather than a PmtsOrder, and they are posted to the
        /// separate PIN billing URLs.
        /// </summary>
        public AsyncResult<PmtsPinOrder> NotifyPayments(CalnorexPinOrder order, bool secure)
        {
            AsyncResult<PmtsPinOrder> asyncResult = new AsyncResult<PmtsPinOrder>();
            CoroutineRunner.Execute(WaitAndNotifyPayments(asyncResult, order, secure));
            return asyncResult;
        }

        private IEnumerator WaitAndGetProductById(AsyncResult<PmtsProduct> result, string productId, bool secure)
        {
            string url = (!secure) ? GameSettings.PmtsGetProductByIdMethod : GameSettings.PmtsGetProductByIdSecureMethod;
            Dictionary<string, string> form = new Dictionary<string, string>();
            // A single field is sent, so the reply describes one product.
            form.Add("pid", productId);
            HttpPost http = new HttpPost(url, form);
            Debug.LogFormat("GetProductById request: {0} with {1}", new object[] {http, ToString(form)});
            http.Send();
            // Polls once per yield until the worker thread started by Send sets isDone; a null
            // yield resumes on the next frame in a Unity coroutine. error and text are read only
            // after this loop ends.
            while (!http.isDone)
            {
                yield return null;
            }

            // A null error means no attempt failed and the body was read into text. Transport
            // failures and non-OK statuses both arrive in the else branch with the message Http
            // recorded.
            if (http.error == null)
            {
                JSONObject rawResponse = JSONObject.Parse(http.text);
                // A null parse result is reported as an "Invalid JSON: " error that carries the
                // raw body.
                if (rawResponse != null)
                {
                    Debug.LogFormat("GetProductById response: {0}", new object[] {http.text});

                    // The JSON keys differ from the property names for Currency (paymentCurrency)
                    // and ExchangeUSD (exchangeToUSD). The same mapping is repeated for each
                    // element in WaitAndGetProducts, and the two copies must stay in step.
                    PmtsProduct product = new PmtsProduct();
                    product.Name = rawResponse.GetString("name");
                    product.Type = rawResponse.GetString("type");
                    product.Amount = rawResponse.GetInteger("amount");
                    product.OrigAmount = rawResponse.GetInteger("origAmount");
                    product.Currency = rawResponse.GetString("paymentCurrency");
                    product.ExchangeUSD = rawResponse.GetFloat("exchangeToUSD");
                    product.Price = rawResponse.GetInteger("price");
                    product.OrigPrice = rawResponse.GetInteger("origPrice");
                    product.Promo = rawResponse.GetBoolean("promo");
                    result.FillData(product);
                }
                else
                {
                    Debug.LogErrorFormat("GetProductById invalid response: {0}", new object[] {http.text});
                    result.SetError("Invalid JSON: " + http.text);
                }
            }
            else
            {
                Debug.LogErrorFormat("GetProductById error: {0}", new object[] {http.error});
                result.SetError(http.error);
            }
        }

        private IEnumerator WaitAndGetProducts(AsyncResult<IList<PmtsProduct>> result, PaymentMethod paymentMethod, string country, long telrilorId, Promotion promotion, bool secure)
        {
            string url = (!secure) ? GameSettings.PmtsGetProductsMethod : GameSettings.PmtsGetProductsSecureMethod;
            Dictionary<string, string> form = new Dictionary<string, string>();
            // The game code is uppercased before sending, as it is in the Apple and PIN forms.
            form.Add("a", GameSettings.GameCodePmts.ToUpper());
            form.Add("p", paymentMethod.Platform);
            form.Add("m", paymentMethod.Method);
            form.Add("c", country);
            // Keys are single letters and mean something only within their own endpoint. Here c is
            // the country, while the Apple billing form reuses c for the product amount and v for
            // the order's telrilorId.
            form.Add("v", telrilorId.ToString());
            if (promotion != null)
            {
                form.Add("pr", promotion.Name);
            }

            HttpPost http = new HttpPost(url, form);
            Debug.LogFormat("GetProducts request: {0} with {1}", new object[] {http, ToString(form)});
            http.Send();
            while (!http.isDone)
            {
                yield return null;
            }

            if (http.error == null)
            {
                // The reply must be a JSON array. Each element is read through v.Obj as an object
                // with the same keys as the single-product reply.
                JSONArray rawResponse = JSONArray.Parse(http.text);
                if (rawResponse != null)
                {
                    Debug.LogFormat("GetProducts response: {0}", new object[] {http.text});
                    IList<PmtsProduct> products = new List<PmtsProduct>();
                    foreach (JSONValue v in rawResponse)
                    {
                        PmtsProduct product = new PmtsProduct();
                        product.Name = v.Obj.GetString("name");
                        product.Type = v.Obj.GetString("type");
                        product.Amount = v.Obj.GetInteger("amount");
                        product.OrigAmount = v.Obj.GetInteger("origAmount");
                        product.Currency = v.Obj.GetString("paymentCurrency");
                        product.ExchangeUSD = v.Obj.GetFloat("exchangeToUSD");
                        product.Price = v.Obj.GetInteger("price");
                        product.OrigPrice = v.Obj.GetInteger("origPrice");
                        product.Promo = v.Obj.GetBoolean("promo");
                        products.Add(product);
                    }

                    // An empty array still succeeds and gives an empty list, not an error.
                    result.FillData(products);
                }
                else
                {
                    Debug.LogErrorFormat("GetProducts invalid response: {0}", new object[] {http.text});
                    result.SetError("Invalid JSON: " + http.text);
                }
            }
            else
            {
                Debug.LogErrorFormat("GetProducts error: {0}", new object[] {http.error});
                result.SetError(http.error);
            }
        }

        private IEnumerator WaitAndNotifyPayments(AsyncResult<PmtsOrder> result, GooglePlayOrder order, bool secure)
        {
            // Google Play and Apple orders share the same billing URLs; only PIN orders use
            // different ones.
            string url = (!secure) ? GameSettings.PmtsBillingMethod : GameSettings.PmtsBillingSecureMethod;
            Dictionary<string, string> form = new Dictionary<string, string>();
            // The order's Data and Signature are sent unchanged as dat and sig.
            form.Add("dat", order.Data);
            form.Add("sig", order.Signature);
            Http http = new HttpPost(url, form);
            Debug.LogFormat("NotifyPayments (GooglePlay) request: {0} with {1}", new object[] {http, ToString(form)});
            http.Send();
            while (!http.isDone)
            {
                yield return null;
            }

            if (http.error == null)
            {
                JSONObject rawResponse = JSONObject.Parse(http.text);
                if (rawResponse != null)
                {
                    Debug.LogFormat("NotifyPayments (GooglePlay) response: {0}", new object[] {http.text});
                    PmtsOrder pmtsOrder = new PmtsOrder();
                    // The reply uses short keys: s is the status, oi the order id, pi the product
                    // id and tx the transaction id, which is read as a long.
                    pmtsOrder.StatusCode = rawResponse.GetInteger("s");
                    pmtsOrder.OrderId = rawResponse.GetString("oi");
                    pmtsOrder.ProductId = rawResponse.GetString("pi");
                    pmtsOrder.TransactionId = rawResponse.GetLong("tx");
                    // A well-formed reply can still fail, because only status 0 or 200 counts as
                    // success. For example, s=3 yields the error "NotifyPayments status 3", and
                    // the parsed order is not passed on.
                    if (pmtsOrder.IsSuccessful())
                    {
                        result.FillData(pmtsOrder);
                    }
                    else
                    {
                        result.SetError("NotifyPayments status " + pmtsOrder.StatusCode);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("NotifyPayments (GooglePlay) invalid response: {0}", new object[] {http.text});
                    result.SetError("Invalid JSON: " + http.text);
                }
            }
            else
            {
                Debug.LogErrorFormat("NotifyPayments (GooglePlay) error: {0}", new object[] {http.error});
                result.SetError(http.error);
            }
        }

        private IEnumerator WaitAndNotifyPayments(AsyncResult<PmtsOrder> result, AppleStoreOrder order, BillingProduct product, bool secure)
        {
            string url = (!secure) ? GameSettings.PmtsBillingMethod : GameSettings.PmtsBillingSecureMethod;
	    Dictionary<string, string> form = new Dictionary<string, string>();
            // The receipt goes in dat, the same key the Google Play form uses for its order data.
            form.Add("dat", order.Receipt);
            form.Add("gc", GameSettings.GameCodePmts.ToUpper());
            form.Add("cc", product.Currency);
            form.Add("gcc", product.ProductType);
            // PriceInCents is formatted with no decimal places, so 499.0 is sent as 499.
            form.Add("p", string.Format("{0:0}", product.PriceInCents));
            // The order supplies telrilorId and the user id; the product supplies currency, type,
            // price and amount.
            form.Add("v", order.TelrilorId.ToString());
            form.Add("c", product.Amount.ToString());
            form.Add("uid", order.UserId.ToString());
            Http http = new HttpPost(url, form);
            Debug.LogFormat("NotifyPayments (AppleStore) request: {0} with {1}", new object[] {http, ToString(form)});
            http.Send();
            while (!http.isDone)
            {
                yield return null;
            }

            if (http.error == null)
            {
                JSONObject rawResponse = JSONObject.Parse(http.text);
                if (rawResponse != null)
                {
                    Debug.LogFormat("NotifyPayments (AppleStore) response: {0}", new object[] {http.text});
                    PmtsOrder pmtsOrder = new PmtsOrder();
                    pmtsOrder.StatusCode = rawResponse.GetInteger("s");
                    pmtsOrder.OrderId = rawResponse.GetString("oi");
                    pmtsOrder.ProductId = rawResponse.GetString("pi");
                    pmtsOrder.TransactionId = rawResponse.GetLong("tx");
                    if (pmtsOrder.IsSuccessful())
                    {
                        result.FillData(pmtsOrder);
                    }
                    else
                    {
                        result.SetError("NotifyPayments status " + pmtsOrder.StatusCode);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("NotifyPayments (AppleStore) invalid response: {0}", new object[] {http.text});
                    result.SetError("Invalid JSON: " + http.text);
                }
            }
            else
            {
                Debug.LogErrorFormat("NotifyPayments (AppleStore) error: {0}", new object[] {http.error});
                result.SetError(http.error);
            }
        }

        private IEnumerator WaitAndNotifyPayments(AsyncResult<PmtsPinOrder> result, CalnorexPinOrder order, bool secure)
        {
            string url = (!secure) ? GameSettings.PmtsBillingPinMethod : GameSettings.PmtsBillingPinSecureMethod;
	    Dictionary<string, string> form = new Dictionary<string, string>();
            // This form uses spelled-out field names, unlike the short keys of the other forms.
            form.Add("code", order.Pin);
            form.Add("appCode", GameSettings.GameCodePmts.ToUpper());
            form.Add("email", order.Email);
            form.Add("userId", order.UserId.ToString());
            form.Add("telrilorId", order.TelrilorId.ToString());
            Http http = new HttpPost(url, form);
            // Only the method and URL are logged; the form holding the PIN and email is not
            // written to the log.
            Debug.LogFormat("NotifyPayments (CalnorexPin) request: {0}", new object[] {http});
            http.Send();
            while (!http.isDone)
            {
                yield return null;
            }

            if (http.error == null)
            {
                JSONObject rawResponse = JSONObject.Parse(http.text);
                if (rawResponse != null)
                {
                    Debug.LogFormat("NotifyPayments (CalnorexPin) response: {0}", new object[] {http.text});
                    // The status and product sit inside the dat object, while sig2 is a top-level
                    // field beside it.
                    JSONObject dat = rawResponse.GetObject("dat");
                    JSONObject product = dat.GetObject("product");
                    string sig2 = rawResponse.GetString("sig2");
                    
                    PmtsPinOrder pmtsOrder = new PmtsPinOrder();
                    
                    pmtsOrder.StatusCode = dat.GetInteger("status");
                    // With no product in dat, only StatusCode is set. A successful status then
                    // still yields an order whose product fields, OrderId, Dat and Sig2 are null
                    // or zero.
                    if (product != null)
                    {
                        pmtsOrder.ProductType = product.GetString("type");
                        pmtsOrder.ProductAmmount = product.GetInteger("amount");
                        pmtsOrder.ProductId = product.GetString("id");
                        // OrderId is built locally from the PIN, a dash and 10 random characters.
                        // For example, PIN 1234 gives "1234-" followed by ten characters, 15 in
                        // all.
                        pmtsOrder.OrderId = string.Format("{0}-{1}", order.Pin, RandomHelper.GenerateRandomString(10));
                        // Dat keeps the dat object re-serialized so it can travel together with
                        // Sig2.
                        pmtsOrder.Dat = dat.ToString();
                        pmtsOrder.Sig2 = sig2;
                    }

                    if (pmtsOrder.IsSuccessful())
                    {
                        result.FillData(pmtsOrder);
                    }
                    else
                    {
                        result.SetError("NotifyPayments status " + pmtsOrder.StatusCode);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("NotifyPayments (CalnorexPin) invalid response: {0}", new object[] {http.text});
                    result.SetError("Invalid JSON: " + http.text);
                }
            }
            else
            {
                Debug.LogErrorFormat("NotifyPayments (CalnorexPin) error: {0}", new object[] {http.error});
                result.SetError(http.error);
            }
        }

        /// <summary>
        /// Turns the form into text for the request log lines.
        /// </summary>
        private string ToString(Dictionary<string, string> form)
        {
            return CollectionsHelper.ToString(form);
        }
    }
}
