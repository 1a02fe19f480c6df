/*
 * Game commands in two shapes. Init, config, grid, remote sync, market visitors, market offers,
 * neighbour offer checks and fetching notices report through a CommandCallback and return nothing.
 * Every other command returns an OperationResult directly. The commands cover deliveries and
 * delivery planes, buying, placing, moving, stocking and selling items, item interactions, buyers,
 * game flags, market offers, followers, goals, stock consumption and notices.
 */
using System.Collections.Generic;

using Commons.Commands;
using Commons.Commands.Results;
using Commons.Models.Deliveries;
using Commons.Models.Flags;
using Commons.Models.Grids;
using Commons.Models.Markets;

namespace Commons.Services.Commands
{
    public interface ICommandService
    {
        /// <summary>
        /// The outcome reaches the caller only through the callback; force is handed over with it.
        /// </summary>
        void Init(CommandCallback callback, bool force);

        void GetConfig(CommandCallback callback);

        void GetGrid(long userId, int gridId, CommandCallback callback);

        void SyncRemote(CommandCallback callback, string filename);

        OperationResult RequestDelivery(int itemId, int requestedItemCode, bool isTrial);

        /// <summary>
        /// Takes the route as an ordered list of RoutePoint values and a buy flag alongside the
        /// item id.
        /// </summary>
        OperationResult SendDeliveryPlane(int itemId, List<RoutePoint> route, bool buy);

        OperationResult CheckDeliveryPlaneOffers(int itemId);

        OperationResult CollectDeliveryPlane(int itemId);

        /// <summary>
        /// buyMethod defaults to the literal string default here and in the other buy commands
        /// below. The multi variant takes one item code with a list of positions.
        /// </summary>
        OperationResult BuyAndPlaceItem(int code, TilePosition position, string buyMethod = "default");

        OperationResult MultiBuyAndPlaceItem(int code, List<TilePosition> positions, string buyMethod = "default");

        OperationResult BuyAndStockItem(int code, int quantity, string buyMethod = "default");

        OperationResult BuyUnlock(int lockId, string buyMethod = "default");

        OperationResult SellPlacedItem(int itemId);

        OperationResult ItemInteract(int itemId, string action);

        OperationResult MultiItemInteract(List<int> itemsIds, string action);

        OperationResult MoveItem(int itemId, TilePosition to);

        OperationResult MoveItemStack(int itemId, TilePosition to);

        OperationResult PlaceStockedItem(int code, TilePosition position);

        OperationResult ReceiveBuyer(int buyerCode, bool force);

        OperationResult KickOutBuyer(int buyerCode);

        OperationResult SatisfyOrder(int buyerCode, int buyOrderCode);

        /// <summary>
        /// Because of params, callers may pass any number of GameFlag values, including none.
        /// </summary>
        OperationResult SetGameFlags(params GameFlag[] flags);

        void ReceiveMarketVisitor(CommandCallback callback, Dictionary<string, object> requestInfo);

        void GetMarketOffers(CommandCallback callback, long sellerId);

        OperationResult ForceReceiveMarket();

        OperationResult DispatchMarket();

        OperationResult CreateMarketOffer(MarketOffer marketOffer);

        OperationResult BuyMarketOffer(MarketOffer marketOffer);

        OperationResult RemoveMarketOffer(MarketOffer marketOffer);

        OperationResult EndorseMarketOffer(MarketOffer marketOffer);

        /// <summary>
        /// Takes a list of user ids and reports through the callback, not a return value.
        /// </summary>
        void CheckUsersWithOffers(CommandCallback callback, IList<long> telrilorIds);

        OperationResult AddFollower(long followerId);

        OperationResult RemoveFollower(long followerId);

        OperationResult ShowGoal(int goalCode);

        /// <summary>
        /// amount defaults to 1 when omitted.
        /// </summary>
        OperationResult ConsumeStockedItem(int itemCode, int amount = 1);

        void GetNotices(CommandCallback callback);

        /// <summary>
        /// type is an integer code and info a string-keyed dictionary of any values.
        /// </summary>
        OperationResult SendNotice(long receiverTelrilorId, int type, Dictionary<string, object> info);

        OperationResult ReadNotice(long id, bool accepted);
    }
}
