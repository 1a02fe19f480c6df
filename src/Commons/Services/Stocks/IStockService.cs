/*
 * Stock keyed by integer item code. It reads the stock and per-code quantities, and stocks,
 * removes, consumes, buys or sells items by quantity. It also checks whether a quantity can be
 * added. Consumption and one buy overload take an operation context.
 */
using Commons.Models.OperationsContext;
using Commons.Models.Stocks;
using Commons.Models.TradeValues;
namespace Commons.Services.Stocks
{
    public interface IStockService
    {
        IStock GetStock();

        int GetQuantity(int code);

        void StockItems(int code, int quantity);

        void RemoveItems(int code, int quantity);

        void ConsumeItems(int code, int quantity, BasicOperationContext context);

        void BuyAndStockItems(int code, string buyMethod, int quantity);

        void BuyAndStockItems(int code, string buyMethod, int quantity, BasicOperationContext context);

        void SellItems(int code, int quantity);

        bool CanAddToStock(int code, int quantity);
    }
}
