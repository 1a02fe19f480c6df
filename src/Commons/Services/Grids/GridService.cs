using System.Collections.Generic;
using Commons.Exceptions;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Grids;
using Commons.Models.Items;

namespace Commons.Services.Grids
{
    /// <summary>
    /// Keeps the grids of the session and the items in them. An item whose placeable has no
    /// position is kept as stocked until PlaceStockedItem puts it down. An item that does not fit
    /// may still go on top of items of its own code when its definition has a stack limit and
    /// StackLimitMap lets it.
    /// </summary>
    public class GridService : IGridService
    {
        private Dictionary<int, IGrid> grids = new Dictionary<int, IGrid>();
        private Dictionary<int, Item> items = new Dictionary<int, Item>();
        private List<Item> stocked = new List<Item>();

        /// <summary>
        /// The grids of the session, injected from the context.
        /// </summary>
        public List<Grid> Grids { protected get; set; }

        public void Init()
        {
            foreach (Grid grid in Grids)
            {
                grids[grid.GridCode] = grid;
            }
        }

        public IEnumerable<IGrid> GetGrids()
        {
            return grids.Values;
        }

        public IGrid GetGrid(int gridCode)
        {
            IGrid grid;
            grids.TryGetValue(gridCode, out grid);
            return grid;
        }

        /// <summary>
        /// The grid grows to hold the tiles of the expansion's area.
        /// </summary>
        public void ExpandGrid(int gridCode, ExpansionDefinition expansion)
        {
            ((Grid) GetGrid(gridCode)).Expand(expansion.Area);
        }

        public Item GetItem(int itemId)
        {
            Item item;
            items.TryGetValue(itemId, out item);
            return item;
        }

        public IEnumerable<Item> GetItems(int gridCode)
        {
            IGrid grid = GetGrid(gridCode);
            return grid != null ? grid.GetItems() : new List<Item>();
        }

        public void MoveItem(int itemId, TilePosition to)
        {
            MoveItem(itemId, to, true);
        }

        public void MoveItem(int itemId, TilePosition to, bool validateConstraints)
        {
            Item item = GetItem(itemId);
            IGrid grid = GridOf(item);
            if (validateConstraints && !grid.CanMoveItemAt(item, to))
            {
                throw new ConflictException("Item " + itemId + " cannot move to " + to);
            }
            TilePosition from = item.Position;
            grid.MoveItemTo(item, to);
            new StackLimitMap().Update(grid.GetItemsAt(from.x, from.y));
            UpdateStackLimit(itemId);
        }

        public void MoveItemStack(int itemId, TilePosition to)
        {
            Item item = GetItem(itemId);
            IGrid grid = GridOf(item);
            foreach (Item stackItem in grid.GetItemsAt(item.Position.x, item.Position.y))
            {
                grid.MoveItemTo(stackItem, to);
            }
        }

        /// <summary>
        /// The item is found by GetItem only once placed or stocked, so a refused one is not.
        /// </summary>
        public void PlaceItem(Item item)
        {
            TilePosition position = item.GetCapability<Placeable>().Position;
            if (position == null)
            {
                stocked.Add(item);
                items[item.Id] = item;
            }
            else
            {
                Place(item, position);
            }
        }

        public Item RemoveItem(int itemId)
        {
            Item item = GetItem(itemId);
            if (item == null)
            {
                return null;
            }
            items.Remove(itemId);
            if (!stocked.Remove(item))
            {
                IGrid grid = GridOf(item);
                TilePosition position = item.Position;
                grid.RemoveItem(item);
                new StackLimitMap().Update(grid.GetItemsAt(position.x, position.y));
            }
            return item;
        }

        public void PlaceStockedItem(int itemCode, TilePosition position)
        {
            Item item = stocked.Find(i => i.Definition.Code == itemCode);
            if (item == null)
            {
                throw new ConflictException("No stocked item with code " + itemCode);
            }
            Place(item, position);
            stocked.Remove(item);
        }

        public void UpdateStackLimit(int itemId)
        {
            Item item = GetItem(itemId);
            new StackLimitMap().Update(GridOf(item).GetItemsAt(item.Position.x, item.Position.y));
        }

        /// <summary>
        /// StackLimitMap.Update calls this for every item of a tile, so it must not call Update: it
        /// only gives the placeable the limit of its definition (the first one), or none.
        /// </summary>
        public void UpdateStackLimit(Placeable placeable)
        {
            List<StackLimitDefinition> limits = placeable.Definition.StackLimits;
            if (limits.Count == 0)
            {
                placeable.StackLimit = null;
            }
            else if (placeable.StackLimit == null)
            {
                placeable.StackLimit = new StackLimit(limits[0].Limit);
            }
            else
            {
                placeable.StackLimit.Limit = limits[0].Limit;
            }
        }

        /// <summary>
        /// An unknown grid gives an empty list, never null.
        /// </summary>
        public List<Item> GetItemsByCode(int gridCode, int code)
        {
            IGrid grid = GetGrid(gridCode);
            return grid != null ? grid.GetItemsByCode(code) : new List<Item>();
        }

        public List<Item> GetItemsByTag(int gridCode, string tag)
        {
            List<Item> found = new List<Item>();
            foreach (Item item in GetItems(gridCode))
            {
                ITaggable taggable = item.Definition.GetCapability<ITaggable>();
                if (taggable != null && taggable.HasTag(tag))
                {
                    found.Add(item);
                }
            }
            return found;
        }

        public ITile GetEmptyTileOf(int gridCode)
        {
            IGrid grid = GetGrid(gridCode);
            return grid != null ? grid.GetEmptyTile() : null;
        }

        private IGrid GridOf(Item item)
        {
            return GetGrid(item.GetCapability<Placeable>().GridCode);
        }

        private void Place(Item item, TilePosition position)
        {
            IGrid grid = GridOf(item);
            List<Item> tileItems = grid.GetItemsAt(position.x, position.y);
            if (!grid.CanBePlacedAt(item.Definition, position) && !CanStack(item, tileItems))
            {
                throw new ConflictException("No room for item " + item.Id + " at " + position);
            }
            grid.AddItemAt(item, position);
            items[item.Id] = item;
            UpdateStackLimit(item.Id);
        }

        private bool CanStack(Item item, List<Item> tileItems)
        {
            if (tileItems.Count == 0 || item.GetCapability<Placeable>().Definition.StackLimits.Count == 0)
            {
                return false;
            }
            return tileItems.TrueForAll(i => i.Definition.Code == item.Definition.Code) && new StackLimitMap().CanAddToStack(tileItems);
        }
    }
}
