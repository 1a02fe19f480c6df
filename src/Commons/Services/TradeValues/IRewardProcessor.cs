/*
 * Reward counterpart of the cost contract: pre-process or process one trade value into resulting
 * trade values, where only processing takes a quantity.
 */
using System.Collections.Generic;
using Commons.Models;
using Commons.Models.TradeValues;
using Commons.Models.OperationsContext;

namespace Commons.Services.TradeValues
{
	public interface IRewardProcessor
	{
		IEnumerable<ITradeValue> PreProcessReward(ITradeValue value, IOperationContext context);

		IEnumerable<ITradeValue> ProcessReward(ITradeValue value, IOperationContext context, int quantity);
	}
}
