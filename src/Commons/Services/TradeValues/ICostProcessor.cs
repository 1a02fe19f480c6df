/*
 * Cost handler contract that reports status for one trade value, or turns it into resulting trade
 * values within an operation context.
 */
using System.Collections.Generic;
using Commons.Models;
using Commons.Models.TradeValues;
using Commons.Models.OperationsContext;
using Commons.Events;

namespace Commons.Services.TradeValues
{
	public delegate void EarnStatHandler(object sender, EarnStatEventArgs e);

	public interface ICostProcessor
	{
		IEnumerable<CostStatus> GetCostsStatus(ITradeValue value, IOperationContext context, int quantity);

		/// <summary>
		/// Unlike the other two members, pre-processing takes no quantity.
		/// </summary>
		IEnumerable<ITradeValue> PreProcessCost(ITradeValue value, IOperationContext context);

		IEnumerable<ITradeValue> ProcessCost(ITradeValue value, IOperationContext context, int quantity);
	}
}
