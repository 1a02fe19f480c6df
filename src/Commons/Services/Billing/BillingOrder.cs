/*
 * Holds the outcome of a purchase: the product, the store order, an optional payments-side order
 * and a status code. OrderId chooses between the two orders.
 */
using Commons.Backend;
using Commons.Models.Billing;

namespace Commons.Services.Billing
{
    public class BillingOrder
    {
        public BillingOrder(BillingProduct product, IMarketOrder marketOrder, IPmtsOrder pmtsOrder)
        {
            this.Product = product;
            this.MarketOrder = marketOrder;
            this.PmtsOrder = pmtsOrder;
            // Without a payments order the status code is 0; otherwise it is copied from that
            // order.
            this.StatusCode = this.PmtsOrder == null ? 0 : this.PmtsOrder.StatusCode;
        }

        public BillingOrder(BillingProduct product, IMarketOrder marketOrder, IPmtsOrder pmtsOrder, int statusCode)
        {
            this.Product = product;
            this.MarketOrder = marketOrder;
            this.PmtsOrder = pmtsOrder;
            this.StatusCode = statusCode;
        }

        public BillingProduct Product { get; protected set; }
        public IMarketOrder MarketOrder { get; protected set; }
        public IPmtsOrder PmtsOrder { get; protected set; }
        public int StatusCode { get; protected set; }

        public string OrderId
        {
            get
            {
                // The payments order's id takes precedence. When PmtsOrder is null, MarketOrder
                // must be set, or reading OrderId throws.
                return this.PmtsOrder == null ? this.MarketOrder.OrderId : this.PmtsOrder.OrderId;
            }
        }

        public override string ToString()
        {
            return string.Format("[BillingOrder: OrderId={0}, Product={1}]", OrderId, Product);
        }
    }
}
