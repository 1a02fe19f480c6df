/*
 * Item event kinds numbered explicitly from 1 to 39 without gaps, so each value stays fixed; the
 * default value 0 matches no member.
 */
namespace Commons.Models.Items.Events {
    public enum ItemEventType {
        ItemAddedToStock = 1,
		ItemRemovedToStock = 2,
		ItemPrePlaced = 3,
		BuyStart = 4,
		BuyEnd = 5,
		GetCost = 6,
		GetReward = 7,
		GainReward = 8,
		VonsumeCost = 9,
		RejectedCost = 10,
		ItemRotated = 11,
		CancelDrag = 12,
		ItemPlaced = 13,
		PositionChanged = 14,
		Action = 15,
		Enable = 16,
		Disable = 17,
		Show = 18,
		Hide = 19,
		StateChanged = 20,
		StepChanged = 21,
		Transformed = 22,
		ItemInteraction = 23,
		ItemSold = 24,
		Sell = 25,
		WantsToUse = 26,
		Move = 27,
		Rotate = 28,
		ItemUsed = 29,
		CancelOperation = 30,
		OnDrag = 31,
		RollOver = 32,
		RollOut = 33,
		Clicked = 34,
		ItemWantRemove = 35,
		ExpansionPlaced = 36,
		Removed = 37,
		PlayAnimation = 38,
		ActionSucced = 39
	}
}
