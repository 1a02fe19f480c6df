/*
 * Billing product whose id is the customer's PIN code and whose pay method is always PIN.
 */
using Commons.Models.Billing;

namespace Commons.Services.Billing.Pin
{
    /// <summary>
    /// Instead of an id uses a unique code provided by the customer.
    /// </summary>
    public class CalnorexPinBillingProduct : BillingProduct
    {
        public CalnorexPinBillingProduct(string pin)
        {
            Id = pin;
            PayMethod = PaymentMethod.Pin.Name;
        }
    }
}
