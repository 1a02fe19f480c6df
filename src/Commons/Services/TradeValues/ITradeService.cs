/*
 * Front contract for trading. It reports cost status, lists or applies cost and reward values for
 * a trade value, and tallies stat units across a collection of values into counts.
 */
using System.Collections.Generic;
using Commons.Models;
using Commons.Models.TradeValues;
using Commons.Models.OperationsContext;
using Commons.Events;
using Commons.Models.Stats;

namespace Commons.Services.TradeValues
{
	public delegate void SpendStatHandler(object sender, SpendStatEventArgs e);
		
	public interface ITradeService
	{
		/// <summary>
		/// Quantity defaults to 1 on every operation that takes it, so callers may omit it for a
		/// single unit.
		/// </summary>
		IEnumerable<CostStatus> GetCostsStatus(ITradeValue value, IOperationContext context, int quantity = 1);

		IEnumerable<ITradeValue> GetCostValues(ITradeValue value, IOperationContext context, int quantity = 1);

		IEnumerable<ITradeValue> ProcessCost(ITradeValue value, IOperationContext context, int quantity = 1);

		IEnumerable<ITradeValue> GetRewardValues(ITradeValue value, IOperationContext context, int quantity = 1);

		IEnumerable<ITradeValue> ProcessReward(ITradeValue value, IOperationContext context, int quantity = 1);

		Dictionary<IStatUnit, int> CountStatsTradeValues(IEnumerable<ITradeValue> values);
	}
}
