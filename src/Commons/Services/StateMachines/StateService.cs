using System;
using Commons.Models.Items;
using Commons.Models.OperationsContext;
using Commons.Models.StateMachines;
using Commons.Models.StateMachines.Definitions;
using Commons.Services.Locks;

namespace Commons.Services.StateMachines
{
    /// <summary>
    /// Runs an action of the item's current state: its lock must be open (LockService), its
    /// counters go onto the item, and the transition named after the action moves the item on
    /// when its condition holds and its lock is open. Player actions may not be internal ones.
    /// </summary>
    public class StateService : IStateService
    {
        public ILockService LockService { protected get; set; }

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
        /// No transition here runs on time alone, so only forceInit changes anything: the item
        /// goes back to the initial state, keeping the counters that state keeps.
        /// </summary>
        public Item UpdateToCurrentState(Item item, bool forceInit, BasicOperationContext context)
        {
            if (forceInit)
            {
                IStateful stateful = item.GetCapability<IStateful>();
                stateful.ApplyTransition(new TransitionDefinition("init", stateful.LasKnownState, stateful.Definition.GetInitialState(), null));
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
            stateful.PerformAction(action);
            ITransitionDefinition transition = stateful.LasKnownState.GetTransition(actionName);
            if (transition != null && transition.IsMet(stateful) && LockService.CheckLock(transition.Lock, context))
            {
                stateful.ApplyTransition(transition);
            }
            return item;
        }
    }
}
