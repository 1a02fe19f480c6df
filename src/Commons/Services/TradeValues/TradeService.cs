/*
 * UserStatTradeValue values are handled here directly, scaled by quantity. Every other value is
 * routed by its Type string to a cost or reward processor, which first expands it with
 * PreProcessCost or PreProcessReward and then processes each part. The Get methods only compute
 * what a trade would be, while ProcessCost and ProcessReward change the stats and save them
 * through UpdateStats. Only rewards consult LockService; costs are taken whatever their lock.
 */
using System.Collections.Generic;
using System.Linq;
using Commons.Models.OperationsContext;
using Commons.Models.Stats;
using Commons.Models.TradeValues;
using Commons.Services.Locks;
using Commons.Services.Stats;

namespace Commons.Services.TradeValues
{
    /// <summary>
    /// Applies costs and rewards at once (callers may drop the returned values). Stat values go
    /// onto the user's stats through UserStatsService; any other type goes to the processor
    /// registered for it. A null value or a type with no processor trades nothing, nor does a
    /// reward whose lock is closed (LockService).
    /// </summary>
    public class TradeService : ITradeService
    {
        public IUserStatsService UserStatsService { private get; set; }

        public ILockService LockService { private get; set; }

        public Dictionary<string, IRewardProcessor> RewardProcessors { private get; set; }

        public Dictionary<string, ICostProcessor> CostProcessors { private get; set; }

        public IEnumerable<CostStatus> GetCostsStatus(ITradeValue value, IOperationContext context, int quantity = 1)
        {
            UserStatTradeValue stat = value as UserStatTradeValue;
            if (stat != null)
            {
                // Affordability is checked on the total: a Delta of 5 with a quantity of 3 asks
                // CanSubstract(15).
                bool affordable = UserStatsService.GetStats().GetStat<IStat>(stat.Unit).CanSubstract(stat.Delta * quantity);
                // The status is returned even when the cost is not affordable, and the caller
                // decides what to do.
                return new List<CostStatus> { new CostStatus(Multiply(stat, quantity), affordable) };
            }
            ICostProcessor processor = GetProcessor(CostProcessors, value);
            // ToList runs the processor's sequence once, so repeated enumeration by the caller
            // does not run it again.
            return processor == null ? new List<CostStatus>() : processor.GetCostsStatus(value, context, quantity).ToList();
        }

        public IEnumerable<ITradeValue> GetCostValues(ITradeValue value, IOperationContext context, int quantity = 1)
        {
            if (value is UserStatTradeValue)
            {
                return new List<ITradeValue> { Multiply((UserStatTradeValue)value, quantity) };
            }
            ICostProcessor processor = GetProcessor(CostProcessors, value);
            // PreProcessCost receives no quantity; the quantity reaches the processor only in
            // ProcessCost.
            return processor == null ? new List<ITradeValue>() : processor.PreProcessCost(value, context).ToList();
        }

        public IEnumerable<ITradeValue> ProcessCost(ITradeValue value, IOperationContext context, int quantity = 1)
        {
            UserStatTradeValue stat = value as UserStatTradeValue;
            if (stat != null)
            {
                UserStats stats = UserStatsService.GetStats();
                // No affordability check happens here, since GetCostsStatus is where affordability
                // is reported. The whole stats object is saved back after the change.
                stats.GetStat<IStat>(stat.Unit).Substract(stat.Delta * quantity);
                UserStatsService.UpdateStats(stats);
                return new List<ITradeValue> { Multiply(stat, quantity) };
            }
            ICostProcessor processor = GetProcessor(CostProcessors, value);
            List<ITradeValue> result = new List<ITradeValue>();
            if (processor != null)
            {
                // Each part from PreProcessCost is processed with the full quantity, and all the
                // results are concatenated.
                foreach (ITradeValue cost in processor.PreProcessCost(value, context).ToList())
                {
                    result.AddRange(processor.ProcessCost(cost, context, quantity));
                }
            }
            return result;
        }

        public IEnumerable<ITradeValue> GetRewardValues(ITradeValue value, IOperationContext context, int quantity = 1)
        {
            if (value is UserStatTradeValue)
            {
                return new List<ITradeValue> { Multiply((UserStatTradeValue)value, quantity) };
            }
            IRewardProcessor processor = GetProcessor(RewardProcessors, value);
            return processor == null ? new List<ITradeValue>() : processor.PreProcessReward(value, context).ToList();
        }

        public IEnumerable<ITradeValue> ProcessReward(ITradeValue value, IOperationContext context, int quantity = 1)
        {
            // A null value skips the lock check and then trades nothing, because it is no stat and
            // GetProcessor gives null for it.
            if (value != null && !LockService.CheckLock(value.Lock, context))
            {
                return new List<ITradeValue>();
            }
            UserStatTradeValue stat = value as UserStatTradeValue;
            if (stat != null)
            {
                UserStats stats = UserStatsService.GetStats();
                stats.GetStat<IStat>(stat.Unit).Add(stat.Delta * quantity);
                UserStatsService.UpdateStats(stats);
                return new List<ITradeValue> { Multiply(stat, quantity) };
            }
            IRewardProcessor processor = GetProcessor(RewardProcessors, value);
            List<ITradeValue> result = new List<ITradeValue>();
            if (processor != null)
            {
                foreach (ITradeValue reward in processor.PreProcessReward(value, context).ToList())
                {
                    result.AddRange(processor.ProcessReward(reward, context, quantity));
                }
            }
            return result;
        }

        public Dictionary<IStatUnit, int> CountStatsTradeValues(IEnumerable<ITradeValue> values)
        {
            Dictionary<IStatUnit, int> result = new Dictionary<IStatUnit, int>();
            // Values of other types are skipped, and deltas of the same unit add up, so Xp +5 and
            // Xp +10 give Xp 15. An absent unit leaves count at 0.
            foreach (UserStatTradeValue stat in values.OfType<UserStatTradeValue>())
            {
                int count;
                result.TryGetValue(stat.Unit, out count);
                result[stat.Unit] = count + stat.Delta;
            }
            return result;
        }

        private UserStatTradeValue Multiply(UserStatTradeValue stat, int quantity)
        {
            // Quantity 1 returns the same instance; otherwise a new value is made, so a delta of 5
            // times 3 gives 15.
            return quantity == 1 ? stat : new UserStatTradeValue(stat.Unit, stat.Delta * quantity);
        }

        private T GetProcessor<T>(Dictionary<string, T> processors, ITradeValue value) where T : class
        {
            T processor = null;
            // A null value or an unset dictionary gives null, which callers treat as nothing to
            // trade.
            if (value != null && processors != null)
            {
                processors.TryGetValue(value.Type, out processor);
            }
            return processor;
        }
    }
}
