using System.Collections;
using System.Collections.Generic;
using Commons.Models.Grids;
using Commons.Models.Items;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;

namespace Commons.Services.Grids
{
    /// <summary>
    /// A service to retrieve, add and remove grids that are tracked in the actual state
    /// of the session, as well as to move, add and remove items in the grids.
    /// </summary>
    public interface IGridService
    {
        /// <summary>
        /// Retrieves the collection of grids that exist in the actual state.
        /// </summary>
        /// <returns>The known grids.</returns>
        IEnumerable<IGrid> GetGrids();

        /// <summary>
        /// Retrieves the grid that has the specified code, or null if no
        /// grid has that code in the actual state.
        /// </summary>
        /// <param name="gridCode">The grid code to search for.</param>
        /// <returns>The grid with that code, or null if it's unknown.</returns>
        IGrid GetGrid(int gridCode);

        /// <summary>
        /// Expands the grid with the provided code using the provided expansion
        /// definitions.
        /// </summary>
        /// <param name="gridCode">The code of the grid to expand.</param>
        /// <param name="expansion">The expansion options for the grid.</param>
        /// <exception cref="Commons.Exceptions.ConflictException">if the grid cannot be
        /// expanded without generating a conflict in the item arrangement.</exception>
        void ExpandGrid(int gridCode, ExpansionDefinition expansion);

        /// <summary>
        /// Retrieves an item by its item identifier.
        /// </summary>
        /// <param name="itemId">The identifier of the item to search.</param>
        Item GetItem(int itemId);

        /// <summary>
        /// Retrieves all items in the grid with the provided code.
        /// </summary>
        /// <param name="gridCode">The code of the grid.</param>
        /// <returns>All items in the grid.</returns>
        IEnumerable<Item> GetItems(int gridCode);

        /// <summary>
        /// Moves the item with the specified identifier to the new position.
        /// </summary>
        /// <remarks>Swap mode is assumed as default.</remarks>
        /// <param name="itemId">The identifier of the item to move.</param>
        /// <param name="to">The new position of the item.</param>
        void MoveItem(int itemId, TilePosition to);

        /// <summary>
        /// Moves the item with the specified identifier to the new position.
        /// </summary>
        /// <remarks>Swap mode is assumed as default.</remarks>
        /// <param name="itemId">The identifier of the item to move.</param>
        /// <param name="to">The new position of the item.</param>
        void MoveItem(int itemId, TilePosition to, bool validateConstraints);

        /// <summary>
        /// Moves an item with all its stock restoring the original state of the source
        /// tiles to the destination tiles.
        /// </summary>
        /// <remarks>Placement constraints are not validated to allow undo operations.</remarks>
        /// <param name="itemId">The item to move.</param>
        /// <param name="to">The destination position of the item.</param>
        void MoveItemStack(int itemId, TilePosition to);

        /// <summary>
        /// Places an item in the grid according in the position defined in the item.
        /// </summary>
        /// <param name="item">The item to place in the grid.</param>
        /// <exception cref="Commons.Exceptions.ConflictException">if the grid has no space
        /// available for the new item.</exception>
        void PlaceItem(Item item);

        /// <summary>
        /// Removes an item from its current position of the grid.
        /// </summary>
        /// <param name="itemId">The identifier of the item to remove.</param>
        /// <returns>The removed item, or null if no item is placed in the tile.</returns>
        Item RemoveItem(int itemId);

        /// <summary>
        /// Places a previously added but unplaced item with the provided code at
        /// the specified position of the grid.
        /// </summary>
        /// <param name="itemCode">The code of the item to place.</param>
        /// <param name="position">The position to place the item.</param>
        /// <exception cref="Commons.Exceptions.ConflictException">if no there's no space
        /// left and the item cannot be stacked with the items at the position.</exception>
        void PlaceStockedItem(int itemCode, TilePosition position);

        /// <summary>
        /// Updates the stock limit of all items with the identifier when the item is
        /// either added or placed in the grid.
        /// </summary>
        /// <param name="itemId">The identifier of the item.</param>
        void UpdateStackLimit(int itemId);

        /// <summary>
        /// Updates the stock limit of all items in the grid with the placeable code
        /// when the item is either added or placed in the grid.
        /// </summary>
        /// <param name="placeable">The placeable metadata of items.</param>
        void UpdateStackLimit(Placeable placeable);

        /// <summary>
        /// Retrieves all items with the provided code.
        /// </summary>
        /// <param name="gridCode">The grid to search into.</param>
        /// <param name="code">The code of the item.</param>
        /// <returns>The found items.</returns>
        List<Item> GetItemsByCode(int gridCode, int code);

        /// <summary>
        /// Retrieves all items with the provided tag.
        /// </summary>
        /// <param name="gridCode">The grid to search into.</param>
        /// <param name="tag">The tag of the item.</param>
        /// <returns>The found items.</returns>
        List<Item> GetItemsByTag(int gridCode, string tag);

        /// <summary>
        /// Retrieves any empty tile from a grid with the provided code.
        /// </summary>
        /// <param name="gridCode">The grid code.</param>
        /// <returns>An empty tile in that grid, or null if none were found.</returns>
        ITile GetEmptyTileOf(int gridCode);
    }
}
