/*
 * Builds the outgoing request that asks the server for a number of market visitors, sending the
 * requested count as the only field of the body.
 */
using Commons.Backend.Messages;
using Commons.Utils;

namespace Commons.Commands.Messages
{
	public class ReceiveMarketsVisitorsMessage : OnlineMessage
	{
		protected int amount;

		public ReceiveMarketsVisitorsMessage(int amount) : base(true)
		{
			this.amount = amount;
		}

		protected override string Class
		{
			get
			{
				return "com.calnorex.game.flex.command.market.ReceiveMarketTrucksRemoteCommand";
			}
		}

		protected override JSONObject GetBodyDataJSON()
		{
			JSONObject body = new JSONObject();
			// The int count is widened to long before it is added under trucksAmount.
			body.Add("trucksAmount", (long)amount);
			return body;
		}
	}
}
