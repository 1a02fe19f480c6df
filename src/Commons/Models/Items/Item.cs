using System;
using System.Collections.Generic;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Grids;

namespace Commons.Models.Items {
	/// <summary>
	/// One item of the game. On creation every IDynamicCapabilityFactory of the definition makes
	/// the item its own capability, which is told its item when it is ICapableAware. Items order
	/// by id.
	/// </summary>
	public class Item : Capable, IItem, IComparable<Item> {
		private TilePosition position;

		public Item(int id, ItemDefinition definition, TilePosition position, Dictionary<string, object> info) {
			Id = id;
			Definition = definition;
			Info = info ?? new Dictionary<string, object>();
			this.position = position;
			foreach (ICapability capability in definition.GetCapabilities()) {
				IDynamicCapabilityFactory factory = capability as IDynamicCapabilityFactory;
				if (factory != null) {
					IDynamicCapability dynamic = factory.CreateCapability(id, definition, position, Info);
					AddCapability(dynamic);
					if (dynamic is ICapableAware<Item>) {
						((ICapableAware<Item>)dynamic).SetCapable(this);
					}
				}
			}
		}

		public int Id { get; protected set; }
		public ItemDefinition Definition { get; protected set; }
		public Dictionary<string, object> Info { get; set; }

		/// <summary>
		/// The placeable's position when the item has one, so it follows moves on the grid.
		/// </summary>
		public TilePosition Position {
			get {
				IPlaceable placeable = GetCapability<IPlaceable>();
				return placeable != null ? placeable.Position : position;
			}
		}

		public int CompareTo(Item other) {
			return Id.CompareTo(other.Id);
		}

		public override string ToString() {
			return string.Format("[Item: Id={0}, Code={1}, Position={2}]", Id, Definition.Code, Position);
		}
	}
}
