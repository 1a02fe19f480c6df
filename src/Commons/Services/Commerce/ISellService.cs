/*
 * Sells a capable object, optionally in a quantity and with an operation context.
 */
using Commons.Models.Capabilities;
using Commons.Models.OperationsContext;

namespace Commons.Services.Commerce
{
    public interface ISellService
    {
        void Sell(ICapable obj);

        void Sell(ICapable obj, int quantity);

        void Sell(ICapable obj, int quantity, BasicOperationContext context);
    }
}
