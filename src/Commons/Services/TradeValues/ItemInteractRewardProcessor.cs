/*
 * Turns an item-interaction reward into concrete actions on grid items. PreProcessReward expands a
 * reward that names a grid, item codes and an action into one internal reward per eligible item.
 * ProcessReward enumerates those and has the state service perform each action on its item. Both
 * methods are lazy iterators, so no lookup, random roll or state change happens until the caller
 * enumerates the result.
 */
namespace Commons.Services.TradeValues
{
    using System.Collections.Generic;
    using Commons.Models.Items;
    using Commons.Models.OperationsContext;
    using Commons.Models.StateMachines;
    using Commons.Models.StateMachines.Definitions;
    using Commons.Models.TradeValues;
    using Commons.Services.Grids;
    using Commons.Services.Locks;
    using Commons.Services.Randoms;
    using Commons.Services.StateMachines;

    public class ItemInteractRewardProcessor : IRewardProcessor
    {
        public ItemInteractRewardProcessor()
        {
        }

        public IStateService StateService { protected get; set; }

        public IGridService GridService { protected get; set; }

        public ILockService LockService { protected get; set; }

        public IRandomService RandomService { protected get; set; }

        public IEnumerable<ITradeValue> PreProcessReward(ITradeValue value, IOperationContext context)
        {
            // Already-resolved values pass through unchanged, so ProcessReward can take either
            // kind of value.
            if (value is InternalItemInteractTradeValue)
            {
                yield return value;
            }
            else
            {
                var tradeValue = value as ItemInteractTradeValue;
                var items = new List<Item>();
                foreach (var code in tradeValue.Codes)
                {
                    items.AddRange(this.GridService.GetItemsByCode(tradeValue.GridCode, code));
                }

                // Sorting by the items' own ordering fixes the order in which locks are checked
                // and rolls are drawn.
                items.Sort();
                foreach (var item in items)
                {
                    var stateful = item.GetCapability<IStateful>();
                    var state = stateful.LasKnownState;
                    // Items whose last known state offers no such action are skipped without
                    // error.
                    var action = state.GetAction(tradeValue.Action);
                    if (action != null)
                    {
                        var canGain = this.LockService.CheckLock(action.Lock, context);
                        if (canGain)
                        {
                            // A probability of 100 skips the roll; otherwise each item rolls on
                            // its own, so with probability 30 an item is kept only when its roll
                            // is below 30.
                            if (tradeValue.Probability == 100)
                            {
                                yield return new InternalItemInteractTradeValue(tradeValue.Action, item.Id);
                            }
                            else
                            {
                                var roll = this.RandomService.LessThan(100);
                                if (roll < tradeValue.Probability)
                                {
                                    yield return new InternalItemInteractTradeValue(tradeValue.Action, item.Id);
                                }
                            }
                        }
                    }
                }
            }
        }

        public IEnumerable<ITradeValue> ProcessReward(ITradeValue value, IOperationContext context, int quantity)
        {
            var tradeValues = this.PreProcessReward(value, context);
            foreach (var tradeValue in tradeValues)
            {
                var internalTradeValue = tradeValue as InternalItemInteractTradeValue;
                var item = this.GridService.GetItem(internalTradeValue.ItemId);
                // The action runs as each value is yielded, so a caller that stops enumerating
                // early leaves later items untouched.
                this.StateService.PerformInternalAction(item, internalTradeValue.Action);

                yield return tradeValue;
            }
        }
    }
}
