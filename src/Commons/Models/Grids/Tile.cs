using System.Collections.Generic;
using Commons.Models.Capabilities;
using Commons.Models.Items;

namespace Commons.Models.Grids {
	/// <summary>
	/// One cell of a grid with the items on it, bottom first. Its collision joins those of its
	/// items.
	/// </summary>
	public class Tile : ITile {
		public Tile(int x, int y) {
			Position = new TilePosition(x, y);
			Items = new List<Item>();
		}

		public TilePosition Position { get; protected set; }
		public List<Item> Items { get; protected set; }

		public Item FirstItem {
			get { return Items.Count > 0 ? Items[0] : null; }
		}

		public Item LastItem {
			get { return Items.Count > 0 ? Items[Items.Count - 1] : null; }
		}

		public TileCollision Collision {
			get { return CollisionOf(Items, null); }
		}

		public Item GetItem(Orientation orientation, int code) {
			return Items.Find(i => i.Definition.Code == code && i.Position.orientation == orientation);
		}

		public void AddItem(Item item) {
			Items.Add(item);
		}

		public void RemoveItem(Item item) {
			Items.Remove(item);
		}

		public bool IsEmpty() {
			return Items.Count == 0;
		}

		public bool CollidesWith(TileCollision other) {
			return (Collision & other) != TileCollision.None;
		}

		public bool IsWalkable() {
			return (Collision & TileCollision.Block) == TileCollision.None;
		}

		/// <summary>
		/// Joined collision of the items, leaving out one of them (or none).
		/// </summary>
		public static TileCollision CollisionOf(List<Item> items, Item except) {
			TileCollision collision = TileCollision.None;
			foreach (Item item in items) {
				Placeable placeable = item.GetCapability<Placeable>();
				if (item != except && placeable != null) {
					collision |= placeable.Definition.CollisionMap.Collision;
				}
			}
			return collision;
		}
	}
}
