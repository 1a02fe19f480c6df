/*
 * Tracks one market-truck slot: an optional offer plus whether the truck belongs to a neighbour,
 * with State derived from both. Assigning Offer recomputes State (null gives Empty, BuyerId 0
 * gives Selling, any other buyer gives Purchased, each with a Neighbor variant when isNeighbor is
 * set). SlotId falls back to the stored slotId only while no offer is held.
 */
using UnityEngine;
using Commons.Models;
using Commons.Services.Markets;
using Commons.Models.Markets;

namespace Commons.Services.MarketTruck {
    public class MarketTruckSlot {
        public MarketTruckSlotState State;

        public bool isNeighbor;
        public int requiredLevel;

        /// <summary>
        /// Read only while Offer is null; Empty copies the offer's slot here so SlotId stays
        /// unchanged after clearing.
        /// </summary>
        protected int slotId;

        private MarketOffer offer;

        public MarketTruckSlot(int slot, bool isNeighbor) {
            this.isNeighbor = isNeighbor;
            Offer = null;
            this.slotId = slot;
        }

        public MarketTruckSlot(MarketOffer offer, bool isNeighbor) {
            // The setter runs before isNeighbor is assigned, so it sees the default false; the
            // branch below recomputes State with the real flag.
            Offer = offer;
            this.isNeighbor = isNeighbor;

            if (offer == null) {
                State = MarketTruckSlotState.Empty;
            } else if (offer.BuyerId != 0) {
                State = isNeighbor ? MarketTruckSlotState.PurchasedNeighbor : MarketTruckSlotState.Purchased;
            } else {
                State = isNeighbor ? MarketTruckSlotState.SellingNeighbor : MarketTruckSlotState.Selling;
            }
        }

        public int SlotId {
            get { return Offer != null ? Offer.Slot : slotId; }
        }

        /// <summary>
        /// ItemCode, Count, Coins and BuyerId all read through Offer, so call them only when
        /// IsEmpty is false.
        /// </summary>
        public int ItemCode {
            get { return Offer.ItemCode; }
        }

        public int Count {
            get { return Offer.Quantity; }
        }

        public int Coins {
            get { return Offer.Price; }
        }

        public long BuyerId {
            get { return Offer.BuyerId; }
        }

        public MarketOffer Offer {
            get { return offer; }
            set {
                offer = value;

                if (value == null) {
                    State = MarketTruckSlotState.Empty;
                } else if (value.BuyerId == 0) {
                    State = isNeighbor ? MarketTruckSlotState.SellingNeighbor : MarketTruckSlotState.Selling;
                } else {
                    State = isNeighbor ? MarketTruckSlotState.PurchasedNeighbor : MarketTruckSlotState.Purchased;
                }

            }
        }

        public void Empty() {
            // Requires a non-null Offer.
            this.slotId = Offer.Slot;
            this.Offer = null;
        }

        public bool IsEmpty() {
            return Offer == null;
        }

        /// <summary>
        /// Marks the slot bought (on a neighbour's truck, PurchasedNeighbor); the next Offer assignment
        /// recomputes and replaces this state.
        /// </summary>
        public void Purchased() {
            State = isNeighbor ? MarketTruckSlotState.PurchasedNeighbor : MarketTruckSlotState.Purchased;
        }
    }
}
