/*
 * Event data pairing a MarketVisitor with a seller id and a Retroactive flag. All three are fixed
 * at construction and can be set only by this class or its subclasses.
 */
using System;
using Commons.Models.Markets;

namespace Commons.Events
{
	public class MarketVisitorEventArgs : EventArgs
	{
		public MarketVisitorEventArgs(long sellerId, MarketVisitor marketVisitor, bool retroactive) 
		{
			SellerId = sellerId;
			MarketVisitor = marketVisitor;
			Retroactive = retroactive;
		}

		public long SellerId { get; protected set; }
		public MarketVisitor MarketVisitor { get; protected set; }
		public bool Retroactive { get; protected set; }
	}
}
