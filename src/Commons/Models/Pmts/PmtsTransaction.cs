/*
 * Payment transaction with an order id, product code and payment method fixed at creation. It also
 * has a publicly settable Id and four optional timestamps for charging, payment, tracking and
 * consumption that can be filled in after construction.
 */
using System;
using Commons.Models.Billing;

namespace Commons.Models.Pmts
{

    public class PmtsTransaction
    {
        public const int DefaultId = -1;

        public PmtsTransaction(int id, string orderId, string productCode, PaymentMethod payMethod, DateTime? chargedOn, DateTime? payedOn, DateTime? trackedOn, DateTime? consumedOn)
        {        
            Id = id;
            OrderId = orderId;
            ProductCode = productCode;
            PayMethod = payMethod;
            ChargedOn = chargedOn;
            PayedOn = payedOn;
            TrackedOn = trackedOn;
            ConsumedOn = consumedOn;
        }

        /// <summary>
        /// Short form: Id becomes DefaultId (-1) and all four timestamps start null.
        /// </summary>
        public PmtsTransaction(string orderId, string productCode, PaymentMethod payMethod) : this(DefaultId, orderId, productCode, payMethod, null, null, null, null)
        {
        }

        /// <summary>
        /// Unlike the order fields, Id can be reassigned from outside, replacing the -1
        /// placeholder.
        /// </summary>
        public int Id { get; set; }

        public string OrderId { get; private set; }

        public string ProductCode { get; private set; }

        public PaymentMethod PayMethod { get; private set; }

        public DateTime? ChargedOn { get; set; }

        public DateTime? PayedOn { get; set; }

        public DateTime? TrackedOn { get; set; }

        public DateTime? ConsumedOn { get; set; }
    }
}
