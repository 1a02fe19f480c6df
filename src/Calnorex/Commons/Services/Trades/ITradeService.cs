using Commons.Models.TradeValues;
using System.Collections.Generic;
using Commons.Models.OperationsContext;
using Calnorex.Commons.Models.Stats;
using ITradeValue = Calnorex.Commons.Models.Trades.ITradeValue;

namespace Calnorex.Commons.Services.Trades {
    /// <summary>
    /// Resolves and applies costs and rewards of trade values, with quantity defaulting to one.
    /// </summary>
    public interface ITradeService {

        /// <summary>
        /// Get the cost status containing all TradeValues and their owned status.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="quantity"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        IEnumerable<CostStatus> GetCostsStatus(ITradeValue value, IOperationContext context, int quantity = 1);

        /// <summary>
        /// Gets the tradeValues to charge to the player in order to process the tradeValue transaction.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        IEnumerable<ITradeValue> GetCostValues(ITradeValue value, IOperationContext context, int quantity = 1);

        /// <summary>
        /// Process the tradeValue using the TradeProcessor
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        IEnumerable<ITradeValue> ProcessCost(ITradeValue value, IOperationContext context, int quantity = 1);

        /// <summary>
        /// Resolves the given tradeValue to obtain the list of wards to process (if any)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        IEnumerable<ITradeValue> GetRewardValues(ITradeValue value, IOperationContext context, int quantity = 1);

        /// <summary>
        /// Processes the list of rewards that the TradeValue given returns.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        IEnumerable<ITradeValue> ProcessReward(ITradeValue value, IOperationContext context, int quantity = 1);

        /// <summary>
        /// Counts all trade values of type IStat with the same StatUnit. 
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        Dictionary<IStatUnit, int> CountStatsTradeValues(IEnumerable<ITradeValue> values);
    }
}
