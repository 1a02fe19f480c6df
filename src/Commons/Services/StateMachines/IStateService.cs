/*
 * Item state machines. Every method takes an Item and returns an Item, after a named action, an
 * internal action, or an update to the item's current state. Overloads add an operation context
 * and, for updates, a forceInit flag.
 */
using Commons.Models.Items;
using Commons.Models.OperationsContext;
namespace Commons.Services.StateMachines
{
    public interface IStateService
    {
        Item PerformAction(Item item, string action);

        Item PerformAction(Item item, string action, BasicOperationContext context);

        Item PerformInternalAction(Item item, string actionName);

        Item PerformInternalAction(Item item, string actionName, BasicOperationContext context);

        Item UpdateToCurrentState(Item item);

        Item UpdateToCurrentState(Item item, bool forceInit);

        Item UpdateToCurrentState(Item item, BasicOperationContext context);

        Item UpdateToCurrentState(Item item, bool forceInit, BasicOperationContext context);
    }
}
