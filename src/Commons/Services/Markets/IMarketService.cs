using System;
using System.Collections.Generic;
using Commons.Models.Markets;
using Commons.Models.OperationsContext;
using Commons.Utils;

namespace Commons.Services.Markets
{
    /// <summary>
    /// Runs the player's market: offers, visitors and rewards.
    /// </summary>
    public interface IMarketService
    {
        event UserMarketLeaveHandler UserMarketLeave;

        event UserMarketEnterHandler UserMarketEnter;

        event MarketVisitorLeaveHandler MarketVisitorLeave;

        event MarketVisitorEnterHandler MarketsVisitorsEnter;

        event MarketCostHandler offerBuyed;

        event MarketRewardHandler offerEndorsed;

        void InitializeMarketsVisitors();

        /// <summary>
        /// Moves market timing to the given time; notify controls whether events fire.
        /// </summary>
        void SynchronizeTimeMachine(DateTime time, bool notify);

        /// <summary>
        /// Dispatchs the market, receiving visitors and sending sold offers' rewards.
        /// </summary>
        /// <param name="dispatchTime">Time in seconds since the epoch.</param>
        /// <param name="context">Context information of the operation.</param>
        void DispatchMarket(long dispatchTime, IOperationContext context);

        /// <summary>
        /// Buying raises offerBuyed and endorsing raises offerEndorsed.
        /// </summary>
        void BuyOffer(MarketOffer marketOffer, IOperationContext context);

        void RemoveOffer(MarketOffer marketOffer, IOperationContext context);

        void EndorseOffer(MarketOffer marketOffer, IOperationContext context);

        /// <summary>
        /// Adds an offer without an operation context.
        /// </summary>
        void AddOffer(MarketOffer marketOffer);

        /// <summary>
        /// Forces the dispatch of market visitors
        /// </summary>
        void RedispatchMarketVisitorEnter();

        /// <summary>
        /// Gets the neighbors market visitors.
        /// </summary>
        /// <returns>The neighbor visitors.</returns>
        /// <param name="telrilorIds">List of numeric identifiers of users.</param>
        AsyncResult<IList<UserOffersResponse>> GetNeighborMarkets(IList<long> telrilorIds);

        /// <summary>
        /// Forces the receive of all the market visitors.
        /// </summary>
        /// <returns>The new market time.</returns>
        /// <param name="time">Previous market time.</param>
        /// <param name="context">Operation context.</param>
        DateTime ForceReceiveMarket(DateTime time, IOperationContext context);
    }
}
