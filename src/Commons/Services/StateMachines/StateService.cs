using System;
using System.Linq;
using Commons.Models.Items;
using Commons.Models.OperationsContext;
using Commons.Models.Settings;
using Commons.Models.StateMachines;
using Commons.Models.StateMachines.Definitions;
using Commons.Models.StateMachines.Transitions.Conditions;
using Commons.Models.TradeValues;
using Commons.Services.Grids;
using Commons.Services.Locks;
using Commons.Services.TradeValues;

namespace Commons.Services.StateMachines
{
    /// <summary>
    /// Runs an action of the item's current state: its lock must be open (LockService) and its
    /// cost paid (TradeService), then its counters go onto the item and its reward is given. The
    /// transition named after the action moves the item on when its condition holds, its lock is
    /// open and its cost paid, and gives its reward. Player actions may not be internal ones. A
    /// state with TransformTo then removes the item from its grid (code 0) or replaces it there
    /// with a new item of that code, with the same id and position.
    /// </summary>
    public class StateService : IStateService
    {
        public ILockService LockService { protected get; set; }

        public ITradeService TradeService { protected get; set; }

        public IGridService GridService { protected get; set; }

        public Item PerformAction(Item item, string action)
        {
            return PerformAction(item, action, new BasicOperationContext());
        }

        public Item PerformAction(Item item, string action, BasicOperationContext context)
        {
            return Perform(item, action, false, context);
        }

        public Item PerformInternalAction(Item item, string actionName)
        {
            return PerformInternalAction(item, actionName, new BasicOperationContext());
        }

        public Item PerformInternalAction(Item item, string actionName, BasicOperationContext context)
        {
            return Perform(item, actionName, true, context);
        }

        public Item UpdateToCurrentState(Item item)
        {
            return UpdateToCurrentState(item, false, new BasicOperationContext());
        }

        public Item UpdateToCurrentState(Item item, bool forceInit)
        {
            return UpdateToCurrentState(item, forceInit, new BasicOperationContext());
        }

        public Item UpdateToCurrentState(Item item, BasicOperationContext context)
        {
            return UpdateToCurrentState(item, false, context);
        }

        /// <summary>
        /// forceInit first takes the item back to the initial state, keeping the counters that
        /// state keeps. Then each transition with a time that is due (its state began at least that
        /// long ago) is applied in turn, each state beginning when the previous one's time ended,
        /// so an item left long enough reaches the state its times lead to.
        /// </summary>
        public Item UpdateToCurrentState(Item item, bool forceInit, BasicOperationContext context)
        {
            IStateful stateful = item.GetCapability<IStateful>();
            if (forceInit)
            {
                stateful.ApplyTransition(new TransitionDefinition("init", stateful.LasKnownState, stateful.Definition.GetInitialState(), null));
            }
            ITransitionDefinition transition = GetDueTransition(stateful);
            while (transition != null)
            {
                DateTime ended = GetTime(transition).Apply(stateful.Since);
                Item after = ApplyTransition(item, stateful, transition, context);
                if (after == null)
                {
                    break;
                }
                item = after;
                stateful = item.GetCapability<IStateful>();
                if (stateful == null)
                {
                    break;
                }
                stateful.Since = ended;
                transition = GetDueTransition(stateful);
            }
            return item;
        }

        private Item Perform(Item item, string actionName, bool isInternal, BasicOperationContext context)
        {
            IStateful stateful = item.GetCapability<IStateful>();
            IStateActionDefinition action = stateful.LasKnownState.GetAction(actionName);
            if (action == null || (action.IsInternal && !isInternal))
            {
                throw new InvalidOperationException(string.Format("{0} has no action {1} in state {2}", item, actionName, stateful.LasKnownState.Name));
            }
            LockService.ValidateLock(action.Lock, item, actionName, context);
            if (!CanPay(action.Cost, context))
            {
                throw new InvalidOperationException(string.Format("{0} cannot pay for {1}", item, actionName));
            }
            TradeService.ProcessCost(action.Cost, context);
            stateful.PerformAction(action);
            TradeService.ProcessReward(action.Reward, context);
            ITransitionDefinition transition = stateful.LasKnownState.GetTransition(actionName);
            Item after = transition != null && transition.IsMet(stateful) ? ApplyTransition(item, stateful, transition, context) : null;
            return after ?? item;
        }

        /// <summary>
        /// Null, changing nothing, when the transition's lock is closed or its cost cannot be paid;
        /// otherwise the item after it, which is a new one when the new state transforms it.
        /// </summary>
        private Item ApplyTransition(Item item, IStateful stateful, ITransitionDefinition transition, BasicOperationContext context)
        {
            if (!LockService.CheckLock(transition.Lock, context) || !CanPay(transition.Cost, context))
            {
                return null;
            }
            TradeService.ProcessCost(transition.Cost, context);
            stateful.ApplyTransition(transition);
            TradeService.ProcessReward(transition.Reward, context);
            if (stateful.HasToRemoveItem())
            {
                GridService.RemoveItem(item.Id);
            }
            else if (stateful.HasToTransformItem())
            {
                bool placed = GridService.RemoveItem(item.Id) != null;
                item = new Item(item.Id, SettingsModel.Instance.GetSettings<ItemSettings>().GetItemDefinition(stateful.TransformTo.Value), item.Position, item.Info);
                if (placed)
                {
                    GridService.PlaceItem(item);
                }
            }
            return item;
        }

        private bool CanPay(ITradeValue cost, BasicOperationContext context)
        {
            return TradeService.GetCostsStatus(cost, context).All(status => status.Affordable);
        }

        /// <summary>
        /// The first transition of the current state that has a time and whose condition holds.
        /// </summary>
        private static ITransitionDefinition GetDueTransition(IStateful stateful)
        {
            foreach (ITransitionDefinition transition in stateful.LasKnownState.GetTransitions())
            {
                if (GetTime(transition) != null && transition.IsMet(stateful))
                {
                    return transition;
                }
            }
            return null;
        }

        /// <summary>
        /// The time the transition's condition consumes; null for a transition without a time.
        /// </summary>
        private static ITimeReference GetTime(ITransitionDefinition transition)
        {
            ITransitionCondition timed = transition.Condition.Conditions.Find(c => c.TimeConsumed != null);
            return timed == null ? null : timed.TimeConsumed;
        }
    }
}
