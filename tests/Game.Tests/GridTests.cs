/*
 * Tests the farm grid, pathfinding, item rewards and the market truck against one booted engine
 * context. Most tests share grid 1 of the grid service, so each one uses its own tiles and item
 * ids, and some remove what they placed. Stat checks give each test a fresh user id, because
 * paying or earning changes that user's stats. Asynchronous commands are finished by pumping the
 * engine with Boot.RunUntil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Commons.Backend;
using Commons.Commands;
using Commons.Commands.Results;
using Commons.Daos;
using Commons.Daos.Locks;
using Commons.Exceptions;
using Commons.Geom;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Grids;
using Commons.Models.Items;
using Commons.Models.Locks;
using Commons.Models.Markets;
using Commons.Models.Users;
using Commons.Models.OperationsContext;
using Commons.Models.Stats;
using Commons.Models.Settings;
using Commons.Models.StateMachines;
using Commons.Models.StateMachines.Definitions;
using Commons.Models.StateMachines.Transitions.Conditions;
using Commons.Models.TradeValues;
using Commons.Preferences;
using Commons.Services.Locks;
using Commons.Services.Randoms;
using Commons.Services.StateMachines;
using Commons.Services.Stats;
using Commons.Services.TradeValues;
using Commons.PathFinding;
using Commons.PathFinding.Map.Implementation;
using Commons.Services.Grids;
using Commons.Services.MarketTruck;
using Xunit;

namespace Game.Tests
{
	/// <summary>G1 pathfinding, G2 grid and items, G4 item-interaction rewards, G5/B5/U10 market truck.</summary>
	[Collection("engine")]
	public class GridTests : IDisposable
	{
		/// <summary>
		/// The user that was current when the test began; Dispose puts it back.
		/// </summary>
		readonly long signedIn;

		public GridTests()
		{
			// Boots the shared context before every test, and only then reads the current user.
			Boot.Context();
			signedIn = GamePrefs.UserId;
		}

		/// <summary>Tests that pay or earn take a user of their own; the signed-in user is current again afterwards.</summary>
		public void Dispose()
		{
			GamePrefs.UserId = signedIn;
		}

		/// <summary>
		/// Builds a placeable definition with the given footprint and collision. A stackLimit of 0
		/// or less adds no stack limit.
		/// </summary>
		static ItemDefinition Def(int code, int width, int length, TileCollision collision, int stackLimit = 0)
		{
			var def = new ItemDefinition(code, "item" + code);
			var placeable = new PlaceableDefinition(width, length, collision);
			if (stackLimit > 0) placeable.StackLimits.Add(new StackLimitDefinition(stackLimit));
			def.AddCapability(placeable);
			return def;
		}

		/// <summary>
		/// Creates an item with the given id and definition at tile (x, y).
		/// </summary>
		static Item At(int id, ItemDefinition def, int x, int y)
		{
			return new Item(id, def, new TilePosition(x, y), null);
		}

		/// <summary>
		/// Going from (1,1) to (2,2) is labelled SouthEast, so y grows southward. The last step,
		/// (2,4) to (1,5), is labelled SouthWest.
		/// </summary>
		[Fact]
		public void PathGoesAroundTheWallWithDiagonalLabels()
		{
			var path = PathFinderManager.Instance.FindPath(new TilePosition(1, 1), new TilePosition(1, 5), new TestMap());
			Assert.Equal("(1,1) (2,2) (3,2) (3,3) (3,4) (2,4) (1,5)", string.Join(" ", path.Select(p => "(" + p.x + "," + p.y + ")")));
			Assert.Equal(Orientation.SouthEast, path[1].orientation);
			Assert.Equal(Orientation.SouthWest, path[6].orientation);
		}

		/// <summary>
		/// Solid walls fill the 3x3 block from (4,4) to (6,6) except its centre, so the target
		/// (5,5) is closed in on every side.
		/// </summary>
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
			// The search gives up with a partial path rather than reaching the target, and every
			// tile on it must still be walkable.
			Assert.NotEqual(new TilePosition(5, 5), path.Last());
			Assert.All(path, p => Assert.True(grid.IsWalkable(p.x, p.y)));
		}

		/// <summary>
		/// A 2x2 item at (10,3) covers x 10-11 and y 3-4. That is why tile (11,4) returns item 8.
		/// </summary>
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
			// A 1x1 item at (4,4) overlaps item 7, which covers (3..4, 3..4). The placement is
			// refused, and the next line checks that the failed item was never registered.
			Assert.Throws<ConflictException>(() => service.PlaceItem(At(10, Def(206, 1, 1, TileCollision.Solid), 4, 4)));
			Assert.Null(service.GetItem(10));
			// After the move, item 7 covers (6..7, 6..7): its old tile is empty and (7,7) is
			// blocked by its solid footprint.
			service.MoveItem(7, new TilePosition(6, 6));
			Assert.Equal(new TilePosition(6, 6), service.GetItem(7).Position);
			Assert.True(service.GetGrid(1).IsEmptyTile(3, 3));
			Assert.False(service.GetGrid(1).IsWalkable(7, 7));
			Assert.Equal(7, service.RemoveItem(7).Id);
			Assert.True(service.GetGrid(1).IsEmptyTile(7, 7));
			Assert.Null(service.GetItem(7));
		}

		/// <summary>
		/// Definition 301 comes from the loaded settings. Trace: items 31-33 on one tile give item
		/// 31 a stack value of 2, and item 34 is refused. Removing 33 drops the value to 1, and 35
		/// raises it back to 2. Moving 35 away frees a place for 36, so the tile ends up holding
		/// 31, 32 and 36.
		/// </summary>
		[Fact]
		public void StackLimitLetsTwoItemsOnTopThenRefusesUntilOneLeaves()
		{
			var service = Boot.Get<GridService>("gridService");
			var hay = Items().GetItemDefinition(301);
			for (int id = 31; id <= 33; id++) service.PlaceItem(At(id, hay, 30, 30));
			Assert.Equal(2, service.GetItem(31).GetCapability<Placeable>().StackLimit.CurrentValue);
			Assert.Throws<ConflictException>(() => service.PlaceItem(At(34, hay, 30, 30)));
			service.RemoveItem(33);
			Assert.Equal(1, service.GetItem(31).GetCapability<Placeable>().StackLimit.CurrentValue);
			service.PlaceItem(At(35, hay, 30, 30));
			service.MoveItem(35, new TilePosition(31, 30));
			service.PlaceItem(At(36, hay, 30, 30));
			Assert.Equal(3, service.GetGrid(1).GetItemsAt(30, 30).Count);
		}

		/// <summary>
		/// Rectangle(40, 0, 8, 8) covers x 40-47 and y 0-7. So (44,3) becomes an empty tile and
		/// (44,9) stays outside the grid.
		/// </summary>
		[Fact]
		public void ExpansionAddsTheTilesOfItsArea()
		{
			var service = Boot.Get<GridService>("gridService");
			Assert.False(service.GetGrid(1).IsValidPoint(44, 3));
			service.ExpandGrid(1, new ExpansionDefinition(1, new Rectangle(40, 0, 8, 8)));
			Assert.True(service.GetGrid(1).IsEmptyTile(44, 3));
			Assert.False(service.GetGrid(1).IsValidPoint(44, 9));
		}

		/// <summary>The item settings loaded at start.</summary>
		static ItemSettings Items()
		{
			return SettingsModel.Instance.GetSettings<ItemSettings>();
		}

		/// <summary>A user's stat, after the test made a user of its own (at its initial stats) the current one.</summary>
		static int Stat(StatUnit unit, long newUser = 0)
		{
			var stats = Boot.Get<UserStatsService>("userStatsService");
			if (newUser != 0) GamePrefs.UserId = newUser;
			return stats.GetStats().GetStat<IStat>(unit).Value;
		}

		/// <summary>
		/// The user is switched before anything is paid, so the energy, coins and XP checks start
		/// from a new user's initial stats (500 coins, as the locked-reward test shows, so the
		/// harvest nets 20 coins).
		/// </summary>
		[Fact]
		public void HarvestPaysItsCostAndRewardsAndTurnsTheCropIntoAField()
		{
			Stat(StatUnit.Coins, 8201);
			var grid = Boot.Get<GridService>("gridService");
			var wheat = At(71, Items().GetItemDefinition(201), 20, 25);
			grid.PlaceItem(wheat);
			var stateful = wheat.GetCapability<IStateful>();
			// Applies grow and ripen directly, so the crop is ripe without waiting for the timed
			// conditions.
			stateful.ApplyTransition(stateful.LasKnownState.GetTransition("grow"));
			stateful.ApplyTransition(stateful.LasKnownState.GetTransition("ripen"));
			// PerformAction returns the item that replaces the crop. It keeps id 71 and the same
			// tile but has definition 202.
			var field = Boot.Get<IStateService>("stateService").PerformAction(wheat, "harvest");
			Assert.Equal(new[] { 19, 520, 5 }, new[] { StatUnit.Energy, StatUnit.Coins, StatUnit.Xp }.Select(u => Stat(u)));
			Assert.Equal(202, field.Definition.Code);
			Assert.Same(field, grid.GetItem(71));
			Assert.Equal(new TilePosition(20, 25), field.Position);
			// Frees the tile, because the grid service outlives this test.
			grid.RemoveItem(71);
		}

		[Fact]
		public void CropPlantedLongAgoCatchesUpStateByState()
		{
			var wheat = new Item(72, Items().GetItemDefinition(201), null, null);
			var stateful = wheat.GetCapability<IStateful>();
			var planted = DateTime.UtcNow.AddHours(-4);
			stateful.Since = planted;
			Boot.Get<IStateService>("stateService").UpdateToCurrentState(wheat);
			Assert.Equal("ripe", stateful.LasKnownState.Name);
			Assert.Equal(planted.AddHours(3), stateful.Since);
		}

		/// <summary>
		/// The first ProcessReward pays nothing and returns an empty result, leaving the initial
		/// 500 coins. After 1000 XP is added and saved, the same reward pays 30, giving 530.
		/// </summary>
		[Fact]
		public void LockedRewardIsPaidOnlyOnceItsLockOpens()
		{
			Stat(StatUnit.Coins, 8202);
			var honey = Items().GetItemDefinition(501).GetCapability<IStatefulDefinition>().GetInitialState().GetAction("collect").Reward;
			var trade = Boot.Get<ITradeService>("tradeService");
			Assert.Empty(trade.ProcessReward(honey, new BasicOperationContext()));
			Assert.Equal(500, Stat(StatUnit.Coins));
			var service = Boot.Get<UserStatsService>("userStatsService");
			var stats = service.GetStats();
			stats.GetStat<LeveledStat>(StatUnit.Xp).Add(1000);
			service.UpdateStats(stats);
			trade.ProcessReward(honey, new BasicOperationContext());
			Assert.Equal(530, Stat(StatUnit.Coins));
		}

		/// <summary>
		/// Paying with coins throws NotSupportedException. Paying with credits opens the lock and
		/// leaves 5 credits.
		/// </summary>
		[Fact]
		public void BoughtUnlockOpensTheLockAndOutlivesItsDao()
		{
			Stat(StatUnit.Credits, 8203);
			var locks = Boot.Get<ILockService>("lockService");
			var barn = Items().GetItemDefinition(401).Lock;
			Assert.False(locks.CheckLock(barn));
			Assert.Throws<NotSupportedException>(() => locks.BuyUnlock(barn.Id, "coins", new BasicOperationContext()));
			locks.BuyUnlock(barn.Id, "credits", new BasicOperationContext());
			Assert.Equal(5, Stat(StatUnit.Credits));
			Assert.True(locks.CheckLock(barn));
			// A new EarlyUnlockDao sees the unlock, so the unlock is persisted and not only held
			// in the lock service.
			Assert.Contains(barn.Id, new EarlyUnlockDao { DaoSupport = Boot.Get<DaoSupport>("daoSupport") }.GetAll());
		}

		/// <summary>
		/// The crop tests above rely on the values checked here: grow 3600 s, ripen 7200 s, and the
		/// harvested state turning into 202.
		/// </summary>
		[Fact]
		public void ItemSettingsLoadAtStartFromTheShippedFile()
		{
			var items = Items();
			var cow = items.GetItemsByTag("animal").Single(d => d.Name == "cow");
			Assert.Equal(601, cow.GetCapability<DataViewableDefinition>().GetIntValueOf(ItemProperties.AmbientSound));
			var wheat = items.GetItemDefinition(201).GetCapability<IStatefulDefinition>();
			var grow = wheat.GetInitialState().GetTransition("grow");
			var ripen = grow.ToState.GetTransition("ripen");
			Assert.Equal("ripe", ripen.ToState.Name);
			Assert.Equal(new[] { 3600, 7200 }, new[] { grow, ripen }.Select(t => ((TimeTransitionCondition)t.Condition.Conditions.Single()).Seconds));
			Assert.Equal(202, wheat.GetState("harvested").TransformTo);
		}

		/// <summary>A machine that an internal "clean" action takes from "dirty" to "clean".</summary>
		static ItemDefinition Machine(int code, Lock actionLock)
		{
			var def = Def(code, 1, 1, TileCollision.Solid);
			var machine = new StatefulDefinition();
			var dirty = new StatefulStateDefinition(1, "dirty");
			var clean = new StatefulStateDefinition(2, "clean");
			// The action carries the given lock, so a closed lock stops the item from being
			// cleaned. The transition has no condition.
			dirty.AddAction("clean", new StateActionDefinition("clean", actionLock, true));
			dirty.AddTransition(new TransitionDefinition("clean", dirty, clean, null));
			machine.AddState(dirty);
			machine.AddState(clean);
			def.AddCapability(machine);
			return def;
		}

		/// <summary>
		/// Current state name of the item with this id on the shared grid service.
		/// </summary>
		static string State(int id)
		{
			return Boot.Get<GridService>("gridService").GetItem(id).GetCapability<IStateful>().LasKnownState.Name;
		}

		/// <summary>
		/// Items 401 and 402 match the codes, but 402's lock only opens a day from now, so item 43
		/// stays dirty. The results list 41 before 42 even though 42 was placed first.
		/// </summary>
		[Fact]
		public void ItemInteractionRewardCleansEachMatchingUnlockedItem()
		{
			var grid = Boot.Get<GridService>("gridService");
			var open = Machine(401, null);
			var shut = new Lock(-1);
			shut.UnlockConditions.Add(new DateUnlockCondition(DateTime.UtcNow.AddDays(1), null));
			grid.PlaceItem(At(42, open, 2, 36));
			grid.PlaceItem(At(41, open, 1, 36));
			grid.PlaceItem(At(43, Machine(402, shut), 3, 36));
			var trade = Boot.Get<ITradeService>("tradeService");
			var reward = new ItemInteractTradeValue("clean", 1, 100, new[] { 402, 401 });
			var done = trade.ProcessReward(reward, new BasicOperationContext());
			Assert.Equal(new[] { 41, 42 }, done.Cast<InternalItemInteractTradeValue>().Select(v => v.ItemId));
			Assert.Equal(new[] { "clean", "clean", "dirty" }, new[] { State(41), State(42), State(43) });
			// A second run finds nothing left to clean, because "clean" has no "clean" action.
			Assert.Empty(trade.ProcessReward(reward, new BasicOperationContext()));
		}

		/// <summary>
		/// A local generator seeded from the same timestamp replays the rolls the service makes
		/// after GenerateSeed. One roll below 100 is drawn per item, in id order 51-60, and an item
		/// is kept when its roll is under 30.
		/// </summary>
		[Fact]
		public void ItemInteractionAtThirtyPercentKeepsTheItemsWhoseRollIsBelowThirty()
		{
			var grid = Boot.Get<GridService>("gridService");
			var def = Machine(403, null);
			for (int id = 51; id <= 60; id++) grid.PlaceItem(At(id, def, id - 51, 35));
			long timestamp = 1234567;
			var roll = new RandomGenerator { Seed = new SeedGenerator().Generate(timestamp) };
			var expected = Enumerable.Range(51, 10).Where(id => roll.LessThan(100) < 30).ToList();
			Boot.Get<IRandomService>("randomService").GenerateSeed(timestamp);
			Boot.Get<ITradeService>("tradeService").ProcessReward(new ItemInteractTradeValue("clean", 1, 30, new[] { 403 }), new BasicOperationContext());
			// Asserts that the seed keeps some items but not all, so the comparison actually tests
			// the 30% cut.
			Assert.InRange(expected.Count, 1, 9);
			Assert.Equal(expected, Enumerable.Range(51, 10).Where(id => State(id) == "clean"));
		}

		/// <summary>
		/// Slot state follows its offer. With no offer the slot is Empty, an offer without a buyer
		/// is Selling, and an offer with a BuyerId is Purchased. With the neighbour flag set, the
		/// neighbour variants are used instead. Purchased() moves a neighbour slot to
		/// PurchasedNeighbor.
		/// </summary>
		[Fact]
		public void MarketTruckSlotMovesThroughItsStates()
		{
			var slot = new MarketTruckSlot(3, false);
			Assert.Equal(MarketTruckSlotState.Empty, slot.State);
			var offer = new MarketOffer { Slot = 3, ItemCode = 101, Quantity = 5, Price = 40 };
			slot.Offer = offer;
			Assert.Equal(MarketTruckSlotState.Selling, slot.State);
			offer.BuyerId = 77;
			slot.Offer = offer;
			Assert.Equal(MarketTruckSlotState.Purchased, slot.State);
			slot.Empty();
			Assert.Equal(MarketTruckSlotState.Empty, slot.State);
			Assert.Equal(3, slot.SlotId);
			Assert.Equal(MarketTruckSlotState.PurchasedNeighbor, new MarketTruckSlot(offer, true).State);
			var neighbor = new MarketTruckSlot(new MarketOffer(), true);
			Assert.Equal(MarketTruckSlotState.SellingNeighbor, neighbor.State);
			neighbor.Purchased();
			Assert.Equal(MarketTruckSlotState.PurchasedNeighbor, neighbor.State);
		}

		[Fact]
		public void MarketTruckPopupDataCarriesTheSellerAndItsSlots()
		{
			var slots = new List<MarketTruckSlot> { new MarketTruckSlot(new MarketOffer { Slot = 0, ItemCode = 101 }, true) };
			var friend = new SocialBarFriend();
			DateTime dwell = DateTime.UtcNow.AddHours(1);
			// The constructor takes the seller id, dwell time, seller TELRILOR id and seller level
			// in that order. The relationship is looked up by its name "FRIEND".
			var neighbor = new MarketTruckNeighborPopupData(5, dwell, 1005, 3, 9, UserRelationship.GetByName("FRIEND"), slots, friend);
			Assert.Equal(new object[] { 5L, dwell, 1005L, 3L, UserRelationship.FRIEND, friend, false },
				new object[] { neighbor.sellerId, neighbor.dwellTime.Value, neighbor.SellerTelrilorId, neighbor.sellerLevel, neighbor.relationShip, neighbor.friendBar, neighbor.locked });
			Assert.Equal(101, neighbor.TruckSlots[0].ItemCode);
			var panel = new MarketTruckUserPanelData(slots);
			Assert.True(panel.TruckSlots.HasData);
			Assert.Same(slots, new MarketTruckUserPopupData(panel.TruckSlots).TruckSlots.Data);
		}

		/// <summary>
		/// Runs the command and pumps the engine until its callback delivers a result. It fails if
		/// the result never arrives.
		/// </summary>
		static OperationResult Visitors(int amount, Dictionary<string, object> requestInfo)
		{
			OperationResult result = null;
			var command = new ReceiveMarketsVisitorsCommand { Amount = amount, RequestInfo = requestInfo };
			command.BackendConnector = Boot.Get<IBackendConnector>("backendConnector");
			command.Execute(r => result = r);
			Assert.True(Boot.RunUntil(() => result != null));
			return result;
		}

		[Fact]
		public void MarketVisitorsCommandReadsEveryVisitorWithItsOffers()
		{
			// Three anonymous users are created on the test server first, so there are enough
			// other sellers to return two distinct visitors.
			Boot.Context();
			using (var http = new HttpClient())
				for (int i = 0; i < 3; i++)
					http.PostAsync(Boot.ServerUrl + "/telrilor/anonymous", new FormUrlEncodedContent(new Dictionary<string, string> { { "gc", "farm" }, { "ct", "visitor" + i } })).Result.EnsureSuccessStatusCode();
			var info = new Dictionary<string, object> { { "truck", 1 } };
			OperationResult result = Visitors(2, info);
			Assert.True(result.Success);
			Assert.Same(info, result.RequestInfo);
			var visitors = (List<MarketVisitor>)result.Data["marketsList"];
			Assert.Equal(2, visitors.Count);
			Assert.NotEqual(visitors[0].SellerUserId, visitors[1].SellerUserId);
			Assert.All(visitors, v => Assert.Equal(v.SellerUserId, v.MarketOffersList.Single().SellerId));
			Assert.Equal(new[] { 101, 102 }, visitors.Select(v => v.MarketOffersList[0].ItemCode));
			Assert.Same(UserRelationship.NONE, visitors[0].Relationship);
			Assert.InRange(visitors[1].DwellTime, DateTime.UtcNow, DateTime.UtcNow.AddHours(2));
			// Asking for zero visitors fails the command.
			Assert.False(Visitors(0, null).Success);
		}
	}
}
