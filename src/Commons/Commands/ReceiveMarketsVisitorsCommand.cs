/*
 * Sends a visitor request built by ReceiveMarketsVisitorsMessage and turns the server's reply into
 * MarketVisitor objects. CreateOnlineMessage supplies the request carrying Amount. ProcessResponse
 * reads each entry of the reply's "data" array as one visitor, together with that visitor's
 * offers, and returns the list under "marketsList". RequestInfo is passed into the successful
 * result as it was set.
 */
using System;
using System.Collections.Generic;
using Commons.Backend.Messages;
using Commons.Commands.Messages;
using Commons.Commands.Results;
using Commons.Models.Markets;
using Commons.Models.Users;
using Commons.Services.Markets;
using Commons.Utils;

namespace Commons.Commands
{
	public class ReceiveMarketsVisitorsCommand : OnlineCommand
	{
		public IMarketService MarketService { protected get; set; }

		public int Amount { get; set; }

		public Dictionary<string, object> RequestInfo { protected get; set; }

		protected override OnlineMessage CreateOnlineMessage()
		{
			return new ReceiveMarketsVisitorsMessage(Amount);
		}

		/// <summary>
		/// Every entry of "data" is one visitor, so up to Amount visitors are returned.
		/// </summary>
		protected override OperationResult ProcessResponse(JSONValue response)
		{
			JSONArray data = response.Obj.GetArray("data");
			List<MarketVisitor> visitors = null;
			// A missing or empty data array makes the call fail with no result data, so visitors
			// is never null when the result is successful.
			if (data != null && data.Length > 0)
			{
				visitors = new List<MarketVisitor>();
				foreach (JSONValue visitorData in data)
				{
				JSONObject seller = visitorData.Obj.GetObject("seller");
				int userLevel = visitorData.Obj.GetInteger("userLevel");
				string bond = visitorData.Obj.GetString("bond");
				UserRelationship relationship = UserRelationship.GetByName(bond);
				// An unknown or absent bond name is logged and treated as NONE, so the visitor is
				// still kept.
				if (relationship == null)
				{
					Debug.LogErrorFormat("Invalid relationship value: {0}", new object[]
					{
						bond
					});
					relationship = UserRelationship.NONE;
				}
				long telrilorId = seller.GetLong("telrilorId");
				long sellerId = seller.GetLong("id");
				JSONArray offers = visitorData.Obj.GetArray("offers");
				List<MarketOffer> offerList = new List<MarketOffer>();
				MarketOffer marketOffer = new MarketOffer();
				// With an empty or missing offers array the placeholder offer stays, and the visitor
				// gets its unset dwell time as the default (already gone).
				for (int i = 0; offers != null && i < offers.Length; i++)
				{
					JSONValue offerData = offers[i];
					// A fresh offer for each entry keeps the list items separate, and after the
					// loop marketOffer still refers to the last offer parsed.
					marketOffer = new MarketOffer();
					marketOffer.SellerId = offerData.Obj.GetLong("sellerId");
					marketOffer.MarketId = offerData.Obj.GetInteger("marketId");
					marketOffer.Slot = offerData.Obj.GetInteger("slot");
					marketOffer.DwellTime = new DateTime?(DateTimeHelper.GetDateTime(offerData.Obj.GetLong("dwellTime")));
					marketOffer.ItemCode = offerData.Obj.GetInteger("itemCode");
					marketOffer.Quantity = offerData.Obj.GetInteger("quantity");
					marketOffer.Price = offerData.Obj.GetInteger("price");
					marketOffer.BuyerId = offerData.Obj.GetLong("buyerId");
					marketOffer.StatUnit = offerData.Obj.GetString("statUnit");
					marketOffer.Checksum = offerData.Obj.GetInteger("checkSum");
					marketOffer.Label = offerData.Obj.GetString("label");
					offerList.Add(marketOffer);
				}
				// The visitor's dwell time is the last offer's. With offers at dwell times T1 then
				// T2, it gets T2. With no offers, the list stays empty, and the untouched
				// placeholder's null DwellTime gives default(DateTime).
				MarketVisitor visitor = new MarketVisitor(telrilorId, sellerId, userLevel, relationship, offerList, marketOffer.DwellTime.GetValueOrDefault());
				visitors.Add(visitor);
				}
			}
			else
			{
                return new OperationResult(false);
			}
			// A successful result carries the visitor list under the key marketsList.
			Dictionary<string, object> resultData = new Dictionary<string, object>();
			resultData.Add("marketsList", visitors);
			return new OperationResult(true, resultData, RequestInfo);
		}
	}
}
