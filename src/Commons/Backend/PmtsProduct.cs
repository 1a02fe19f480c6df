/*
 * Plain data holders for what the payment backend returns: a product offer, a store order result
 * and a PIN order result. Both order types use the same success rule on their status code and
 * carry a PaymentMethod slot.
 */
using Commons.Models.Billing;
using System;

namespace Commons.Backend
{
    public class PmtsProduct
    {
        public PmtsProduct()
        {
            // ExchangeUSD starts at 1.0 rather than 0; the backend readers overwrite it with the
            // reply's exchangeToUSD.
            ExchangeUSD = 1.0F;
        }

        public string Name { get; set; }

        public string Type { get; set; }

        public int Amount { get; set; }

        public int OrigAmount { get; set; }

        public string Currency { get; set; }

        public float ExchangeUSD { get; set; }

        public int Price { get; set; }

        public int OrigPrice { get; set; }

        public bool Promo { get; set; }
    }

    public class PmtsOrder : IPmtsOrder
    {
        public PmtsOrder()
        {
        }

        public int StatusCode { get; set; }

        public long TransactionId { get; set; }

        public string OrderId { get; set; }

        public string ProductId { get; set; }

        public PaymentMethod PayMethod { get; set; }

        /// <summary>
        /// Exactly two codes count as success, so 0 and 200 pass and, for example, 201 fails.
        /// </summary>
        public bool IsSuccessful()
        {
            return (StatusCode == 0 || StatusCode == 200);
        }

        public override string ToString()
        {
            return "PmtsOrder (statusCode=" + StatusCode + ", transactionId=" + TransactionId + ", orderId=" + OrderId + ", productId=" + ProductId +")";
        }
    }

    public class PmtsPinOrder : IPmtsOrder
    {
        public PmtsPinOrder()
        {
        }
        public int StatusCode { get; set; }       
        public string OrderId { get; set; }
        public string ProductId { get; set; }
        public string ProductType { get; set; }
        public int ProductAmmount { get; set; }
        
        public string Dat { get; set; }
        public string Sig2 { get; set; }
        
        public PaymentMethod PayMethod { get; set; }

        /// <summary>
        /// Uses the same two success codes as PmtsOrder, so a change to one rule must be made in
        /// both.
        /// </summary>
        public bool IsSuccessful()
        {
            return (StatusCode == 0 || StatusCode == 200);
        }

        public override string ToString()
        {
            return "PmtsPinOrder (statusCode=" + StatusCode + ", orderId=" + OrderId + ", transactionId=" + ProductId + ", ProductType=" + ProductType + ", ProductAmmount="+ProductAmmount+ ")";
        }
    }
}
