/*
 * Holds one seller's market entry: the Telrilor and user ids, level, relationship, offer list and
 * dwell time. The constructor sets all of them, and the setters are protected, so only this class
 * or a subclass can change them afterwards.
 */
using System;
using System.Collections.Generic;
using Commons.Models.Users;

namespace Commons.Models.Markets
{
    public class MarketVisitor
    {
        public MarketVisitor(long sellerTelrilorId,
         long sellerUserId,
         int sellerLevel,
         UserRelationship relationship,
         List<MarketOffer> marketOffersList,
         DateTime dwellTime)
        {
            SellerTelrilorId = sellerTelrilorId;
            SellerUserId = sellerUserId;
            SellerLevel = sellerLevel;
            Relationship = relationship;
            // The list is stored by reference, so later changes the caller makes to it show
            // through MarketOffersList.
            MarketOffersList = marketOffersList;
            DwellTime = dwellTime;
        }

        public List<MarketOffer> MarketOffersList { get; protected set; }
        public long SellerTelrilorId { get; protected set; }
        public long SellerUserId { get; protected set; }
        public int SellerLevel { get; protected set; }
        public UserRelationship Relationship { get; protected set; }
        public DateTime DwellTime { get; protected set; }
    }
}
