using System.Collections.Generic;
using System.Linq;
using Commons.Exceptions;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Grids;
using Commons.Models.Items;
using Commons.PathFinding;
using Commons.PathFinding.Map.Implementation;
using Commons.Services.Grids;
using Xunit;

namespace Game.Tests
{
	/// <summary>G1 pathfinding, G2 grid and items, G4 item-interaction rewards, G5/B5/U10 market truck.</summary>
	[Collection("engine")]
	public class GridTests
	{
		static ItemDefinition Def(int code, int width, int length, TileCollision collision, int stackLimit = 0)
		{
			var def = new ItemDefinition(code, "item" + code);
			var placeable = new PlaceableDefinition(width, length, collision);
			if (stackLimit > 0) placeable.StackLimits.Add(new StackLimitDefinition(stackLimit));
			def.AddCapability(placeable);
			return def;
		}

		static Item At(int id, ItemDefinition def, int x, int y)
		{
			return new Item(id, def, new TilePosition(x, y), null);
		}

		[Fact]
		public void PathGoesAroundTheWallWithDiagonalLabels()
		{
			var path = PathFinderManager.Instance.FindPath(new TilePosition(1, 1), new TilePosition(1, 5), new TestMap());
			Assert.Equal("(1,1) (2,2) (3,2) (3,3) (3,4) (2,4) (1,5)", string.Join(" ", path.Select(p => "(" + p.x + "," + p.y + ")")));
			Assert.Equal(Orientation.SouthEast, path[1].orientation);
			Assert.Equal(Orientation.SouthWest, path[6].orientation);
		}

		[Fact]
		public void UnreachableTargetOnAGridEndsWithoutReachingIt()
		{
			var grid = new Grid(99, 12, 12);
			var wall = Def(500, 1, 1, TileCollision.Solid);
			int id = 500;
			for (int x = 4; x <= 6; x++)
				for (int y = 4; y <= 6; y++)
					if (x != 5 || y != 5) grid.AddItemAt(At(id++, wall, x, y), new TilePosition(x, y));
			var walker = At(600, Def(600, 1, 1, TileCollision.Block), 1, 1);
			var path = new AStarPathfinder(new Commons.PathFinding.Heuristic.Implementation.ManhattanAStarHeuristic(), null,
				new Commons.PathFinding.Cost.Implentation.DefaultAStarCostCalculator(), null, null)
				.FindPath(new TilePosition(1, 1), new TilePosition(5, 5), new GridMap(grid, walker));
			Assert.NotEqual(new TilePosition(5, 5), path.Last());
			Assert.All(path, p => Assert.True(grid.IsWalkable(p.x, p.y)));
		}

		[Fact]
		public void PlacedItemsAreFoundByCodeAndIdAndMoveAndLeave()
		{
			var service = Boot.Get<GridService>("gridService");
			var field = Def(101, 2, 2, TileCollision.Solid);
			service.PlaceItem(At(7, field, 3, 3));
			service.PlaceItem(At(8, field, 10, 3));
			service.PlaceItem(At(9, Def(205, 1, 1, TileCollision.Solid), 20, 3));
			Assert.Equal(new[] { 7, 8 }, service.GetItemsByCode(1, 101).Select(i => i.Id));
			Assert.Empty(service.GetItemsByCode(1, 999));
			Assert.Null(service.GetGrid(42));
			Assert.Same(service.GetItem(8), service.GetGrid(1).GetFirstItemAt(11, 4));
			Assert.Throws<ConflictException>(() => service.PlaceItem(At(10, Def(206, 1, 1, TileCollision.Solid), 4, 4)));
			service.MoveItem(7, new TilePosition(6, 6));
			Assert.Equal(new TilePosition(6, 6), service.GetItem(7).Position);
			Assert.True(service.GetGrid(1).IsEmptyTile(3, 3));
			Assert.False(service.GetGrid(1).IsWalkable(7, 7));
			Assert.Equal(7, service.RemoveItem(7).Id);
			Assert.True(service.GetGrid(1).IsEmptyTile(7, 7));
			Assert.Null(service.GetItem(7));
		}

		[Fact]
		public void StackLimitLetsTwoItemsOnTopThenRefuses()
		{
			var service = Boot.Get<GridService>("gridService");
			var hay = Def(301, 1, 1, TileCollision.Ground, 2);
			for (int id = 31; id <= 33; id++) service.PlaceItem(At(id, hay, 30, 30));
			Assert.Equal(2, service.GetItem(31).GetCapability<Placeable>().StackLimit.CurrentValue);
			Assert.Throws<ConflictException>(() => service.PlaceItem(At(34, hay, 30, 30)));
			service.RemoveItem(33);
			Assert.Equal(1, service.GetItem(31).GetCapability<Placeable>().StackLimit.CurrentValue);
			service.PlaceItem(At(35, Def(301, 1, 1, TileCollision.Ground, 2), 30, 30));
			Assert.Equal(3, service.GetGrid(1).GetItemsAt(30, 30).Count);
		}
	}
}
