using System;
using Commons.Models.Buyers;
using Commons.Models.Definitions;
using Commons.Models.OperationsContext;
using System.Collections.Generic;

namespace Commons.Services.Buyers
{
    /// <summary>
    /// Manages buyers who arrive on a timer and place orders.
    /// </summary>
    public interface IBuyerService
    {
        /// <summary>
        /// Awake and asleep follow the arrival timer started by ReceiveBuyer.
        /// </summary>
        event BuyerAwakeHandler BuyerAwake;
        event BuyerAsleepHandler BuyerAsleep;
        BuyOrder GetBuyOrder(int buyOrderCode);
        IEnumerable<BuyOrder> GetBuyOrders(int buyerCode);
        /// <summary>
        /// Counter kept per order code for that buy order.
        /// </summary>
        int GetBuyOrderCounter(int buyOrderCode);
        /// <summary>
        /// Start the countdown of the next buyer who will arrive
        /// </summary>
        /// <param name="buyerCode">
        /// Selected buyer definition code.
        /// </param>
        /// <param name="time">
        /// Current time.
        /// </param>
        /// <param name="force">
        /// If true, the buyer should be receive inmediately.
        /// </param>
        /// <param name="context">
        /// Context information.
        /// </param>
        /// <returns>
        /// Time until the buyer should be receive (in local coordinates).
        /// </returns>
        DateTime ReceiveBuyer(int buyerCode, DateTime time, bool force, IOperationContext context);

        /// <summary>
        /// Kicks a buyer out and restart its counter.
        /// </summary>
        /// <param name="buyerCode">
        /// Code of the buyer to kick out.
        /// </param>
        /// <param name="time">
        /// Current (local) time.
        /// </param>
        /// <param name="context">
        /// Context info.
        /// </param>
        void KickOutBuyer(int buyerCode, DateTime time, IOperationContext context);

        /// <summary>
        /// Satisfy an order.
        /// </summary>
        /// <param name="buyerCode">
        /// Code of the buyer to satisfy.
        /// </param>
        /// <param name="buyOrderCode">
        /// Code of the Order.
        /// </param>
        /// <param name="time">
        /// Time indicating next arrival for the buyer.
        /// </param>
        /// <param name="context">
        /// Context info.
        /// </param>
        void SatisfyOrder(int buyerCode, int buyOrderCode, DateTime time, IOperationContext context);

        /// <summary>
        /// Deletes the orders for a buyer
        /// </summary>
        /// <param name="buyerCode">The code of the Buyer</param>
        void DeleteOrders(int buyerCode);

        /// <summary>
        /// Brings the buyer's state up to the given time, for example after time has passed
        /// offline.
        /// </summary>
        void SynchronizeBuyer(BuyerDefinition buyer, DateTime time);
    }
}
