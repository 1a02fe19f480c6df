/*
 * Item storage: hands out the next id, gets, inserts, updates and deletes items, and transforms an
 * item to another code.
 */
using Commons.Models.Items;
namespace Commons.Services.Items
{
    public interface IItemService
    {
        int GetNextItemId();

        Item GetItem(int id);

        void InsertItem(Item item);

        void UpdateItem(Item item);

        void DeleteItem(Item item);

        Item TransformItem(Item item, int toCode);
    }
}
