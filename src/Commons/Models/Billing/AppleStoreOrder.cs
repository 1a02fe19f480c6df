/*
 * Holds an iTunes-paid order with its receipt, user ID and TelrilorId. The constructor does not
 * set Product, and nothing else in the class does, so it stays null.
 */
using System;
using Commons.Services.Billing;

namespace Commons.Models.Billing
{
	public class AppleStoreOrder : IMarketOrder
	{
		public PaymentMethod PayMethod
		{
			get { return PaymentMethod.ITunes; }
		}
		public string OrderId { get; private set; }
		public string ProductId { get; private set; }
		public BillingProduct Product { get; private set; }
		public string Receipt { get; private set; }
		public long UserId { get; private set; }
		public long TelrilorId { get; private set; }

		/// <summary>
		/// Decodes the Base64 receipt again on each read; a receipt that is not valid Base64 makes
		/// Convert throw a FormatException.
		/// </summary>
		public byte[] ReceiptBytes { get { return Convert.FromBase64String(Receipt); } }

		public AppleStoreOrder(string orderId, string productId, string receipt, long userId, long telrilorId)
		{
			this.OrderId = orderId;
			this.ProductId = productId;
			this.Receipt = receipt;
			this.UserId = userId;
			this.TelrilorId = telrilorId;
		}
	}
}
