/*
 * Buying for capable objects. CanBuy overloads test whether a purchase is possible and Buy
 * overloads perform it, each optionally with a named buy method and a quantity. Some Buy overloads
 * also take an operation context. GetCost returns the cost as the type T the caller asks for.
 */
using Commons.Models.Capabilities;
using Commons.Models.OperationsContext;

namespace Commons.Services.Commerce
{
    public interface IBuyService
    {
        bool CanBuy(ICapable obj);

        bool CanBuy(ICapable obj, int quantity);

        bool CanBuy(ICapable obj, string buyMethodName);

        bool CanBuy(ICapable obj, string buyMethodName, int quantity);

        void Buy(ICapable obj);

        void Buy(ICapable obj, int quantity);

        void Buy(ICapable obj, string buyMethodName);

        void Buy(ICapable obj, string buyMethodName, BasicOperationContext context);

        void Buy(ICapable obj, string buyMethodName, int quantity);

        void Buy(ICapable obj, string buyMethodName, int quantity, BasicOperationContext context);

        T GetCost<T>(ICapable obj);
    }
}
