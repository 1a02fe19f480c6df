/*
 * Describes an order paid by mobile PIN. The constructor stores the PIN, user ids and email. The
 * IMarketOrder members come from that data: the PIN string serves as both order id and product id,
 * and the payment method is fixed to Pin.
 */
namespace Commons.Models.Billing
{
	public class CalnorexPinOrder : IMarketOrder
	{
		public CalnorexPinOrder (string pin, long userId, long telrilorId, string email)
		{
			this.Pin = pin;
			this.UserId = userId;
			this.TelrilorId = telrilorId;
		    this.Email = email;
		}
		#region IMarketOrder implementation

		public PaymentMethod PayMethod {
			get {
				return PaymentMethod.Pin;
			}
		}

		public string OrderId {
			get {
				return Pin;
			}
		}

		public string ProductId {
			get {
				return Pin;
			}
		}

		#endregion

		public global::Commons.Services.Billing.BillingProduct Product {
			get;
			private set;
		}

		public string Pin {
			get;
			private set;
		}

		public long UserId {
			get;
			private set;
		}

		public long TelrilorId {
			get;
			private set;
		}

	    public string Email
	    {
	        get; private set;
	    }
	}
}
