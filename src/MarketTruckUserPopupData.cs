/*
 * Passes market truck slots to a popup, storing the given AsyncResult as-is; subclasses may
 * replace it.
 */
using System.Collections.Generic;
using Commons.Services.MarketTruck;
using Commons.Utils;

public class MarketTruckUserPopupData : PopupData {

	public MarketTruckUserPopupData(AsyncResult<IList<MarketTruckSlot>> truckSlots) {
		TruckSlots = truckSlots;
	}

	public AsyncResult<IList<MarketTruckSlot>> TruckSlots { get; protected set; }
}
