/*
 * Grid that holds items at tile positions. It validates points; adds, moves and removes items;
 * answers walkability, collision and placement checks; and finds items or empty tiles.
 */
using System.Collections.Generic;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Items;

namespace Commons.Models.Grids {
	public interface IGrid : ICapable {
		int GridCode { get; }
		GridArea Area { get; }
		bool IsValidPoint(int x, int y);
		void AddItemAt(Item item, TilePosition position);
		/// <summary>
		/// Returns every item at a cell, while GetFirstItemAt and GetLastItemAt return one each.
		/// </summary>
		List<Item> GetItemsAt(int x, int y);
		Item GetFirstItemAt(int x, int y);
		Item GetLastItemAt(int x, int y);
		bool IsWalkable(int x, int y);
		TileCollision GetCollision(int x, int y);
		bool RemoveItem(Item item);
		void MoveItemTo(Item item, TilePosition position);
		/// <summary>
		/// Takes a definition for a new placement, while CanMoveItemAt takes an existing item.
		/// </summary>
		bool CanBePlacedAt(ItemDefinition itemDef, TilePosition position);
		bool CanMoveItemAt(Item item, TilePosition position);
		Dimension Dimension { get; }

		IEnumerable<Item> GetItems();
		List<Item> GetItemsByCode( int code );
		ITile GetEmptyTile();
		bool IsEmptyTile(int x, int y);
	}
}
