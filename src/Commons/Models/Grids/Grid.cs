using System;
using System.Collections.Generic;
using Commons.Geom;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Items;

namespace Commons.Models.Grids {
	/// <summary>
	/// A grid of Width x Length tiles, of which its area is usable. An item covers the footprint of
	/// its PlaceableDefinition from its position toward growing x and y (1x1 without one); it fits
	/// where no covered tile lies outside the area or clashes with the collision already there.
	/// </summary>
	public class Grid : Capable, IGrid {
		private Tile[,] tiles;
		private List<Item> items = new List<Item>();

		public Grid(int gridCode, int width, int length) {
			GridCode = gridCode;
			Dimension = new Dimension(width, length);
			Area = new GridArea(new Rectangle(0, 0, width, length));
			tiles = new Tile[width, length];
			for (int x = 0; x < width; x++) {
				for (int y = 0; y < length; y++) {
					tiles[x, y] = new Tile(x, y);
				}
			}
		}

		public int GridCode { get; protected set; }
		public GridArea Area { get; protected set; }
		public Dimension Dimension { get; protected set; }

		/// <summary>
		/// Adds the rectangle to the area, first growing the grid so that every tile of it exists.
		/// </summary>
		public void Expand(Rectangle rectangle) {
			int width = Math.Max(Dimension.Width, rectangle.x + rectangle.width);
			int length = Math.Max(Dimension.Length, rectangle.y + rectangle.height);
			Tile[,] grown = new Tile[width, length];
			for (int x = 0; x < width; x++) {
				for (int y = 0; y < length; y++) {
					grown[x, y] = x < Dimension.Width && y < Dimension.Length ? tiles[x, y] : new Tile(x, y);
				}
			}
			tiles = grown;
			Dimension = new Dimension(width, length);
			Area.Rectangles.Add(rectangle);
		}

		public bool IsValidPoint(int x, int y) {
			return x >= 0 && y >= 0 && x < Dimension.Width && y < Dimension.Length && Area.Contains(x, y);
		}

		public void AddItemAt(Item item, TilePosition position) {
			IPlaceable placeable = item.GetCapability<IPlaceable>();
			if (placeable != null) {
				placeable.Position = position;
			}
			foreach (Tile tile in Cover(item.Definition, position)) {
				tile.AddItem(item);
			}
			items.Add(item);
		}

		public List<Item> GetItemsAt(int x, int y) {
			return IsValidPoint(x, y) ? new List<Item>(tiles[x, y].Items) : new List<Item>();
		}

		public Item GetFirstItemAt(int x, int y) {
			return IsValidPoint(x, y) ? tiles[x, y].FirstItem : null;
		}

		public Item GetLastItemAt(int x, int y) {
			return IsValidPoint(x, y) ? tiles[x, y].LastItem : null;
		}

		public bool IsWalkable(int x, int y) {
			return IsValidPoint(x, y) && tiles[x, y].IsWalkable();
		}

		/// <summary>
		/// A point outside the area is Solid, so nothing fits there.
		/// </summary>
		public TileCollision GetCollision(int x, int y) {
			return IsValidPoint(x, y) ? tiles[x, y].Collision : TileCollision.Solid;
		}

		public bool RemoveItem(Item item) {
			if (!items.Remove(item)) {
				return false;
			}
			foreach (Tile tile in Cover(item.Definition, item.Position)) {
				tile.RemoveItem(item);
			}
			return true;
		}

		public void MoveItemTo(Item item, TilePosition position) {
			RemoveItem(item);
			AddItemAt(item, position);
		}

		public bool CanBePlacedAt(ItemDefinition itemDef, TilePosition position) {
			return Fits(itemDef, position, null);
		}

		/// <summary>
		/// As CanBePlacedAt, but the item's own tiles do not count against it.
		/// </summary>
		public bool CanMoveItemAt(Item item, TilePosition position) {
			return Fits(item.Definition, position, item);
		}

		public IEnumerable<Item> GetItems() {
			return items;
		}

		public List<Item> GetItemsByCode(int code) {
			return items.FindAll(i => i.Definition.Code == code);
		}

		/// <summary>
		/// The first empty tile of the area by x, then y; null when none is left.
		/// </summary>
		public ITile GetEmptyTile() {
			foreach (Tile tile in tiles) {
				if (tile.IsEmpty() && IsValidPoint(tile.Position.x, tile.Position.y)) {
					return tile;
				}
			}
			return null;
		}

		public bool IsEmptyTile(int x, int y) {
			return IsValidPoint(x, y) && tiles[x, y].IsEmpty();
		}

		private bool Fits(ItemDefinition itemDef, TilePosition position, Item except) {
			PlaceableDefinition placeable = itemDef.GetCapability<PlaceableDefinition>();
			TileCollision collision = placeable != null ? placeable.CollisionMap.Collision : TileCollision.None;
			int width = placeable != null ? placeable.Width : 1;
			int length = placeable != null ? placeable.Length : 1;
			for (int x = position.x; x < position.x + width; x++) {
				for (int y = position.y; y < position.y + length; y++) {
					if (!IsValidPoint(x, y) || (Tile.CollisionOf(tiles[x, y].Items, except) & collision) != TileCollision.None) {
						return false;
					}
				}
			}
			return true;
		}

		private List<Tile> Cover(ItemDefinition itemDef, TilePosition position) {
			PlaceableDefinition placeable = itemDef.GetCapability<PlaceableDefinition>();
			List<Tile> cover = new List<Tile>();
			for (int x = position.x; x < position.x + (placeable != null ? placeable.Width : 1); x++) {
				for (int y = position.y; y < position.y + (placeable != null ? placeable.Length : 1); y++) {
					if (IsValidPoint(x, y)) {
						cover.Add(tiles[x, y]);
					}
				}
			}
			return cover;
		}
	}
}
