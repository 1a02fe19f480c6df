/*
 * Grid cell holding a list of items, with add and remove, emptiness, walkability and collision
 * checks, and first and last items.
 */
using System.Collections.Generic;
using Commons.Models.Items;

namespace Commons.Models.Grids { 
	public interface ITile {
		Item GetItem( Orientation orientation, int code );
		List<Item> Items { get; }

		void AddItem( Item item );
		void RemoveItem( Item item );

		bool IsEmpty();
		bool CollidesWith( TileCollision other );
		bool IsWalkable();
		Item FirstItem { get; }
		Item LastItem { get; }
	}
}
