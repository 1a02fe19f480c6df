/*
 * Passes market truck slots to a panel, always stored as an AsyncResult property.
 */
using System.Collections.Generic;
using Commons.Services.MarketTruck;
using Commons.Utils;

public class MarketTruckUserPanelData : PanelData {

	public MarketTruckUserPanelData(AsyncResult<IList<MarketTruckSlot>> truckSlots) {
		TruckSlots = truckSlots;
	}

	/// <summary>
	/// Wraps a plain list so callers read one property type.
	/// </summary>
	public MarketTruckUserPanelData(IList<MarketTruckSlot> truckSlots) {
        TruckSlots = new AsyncResult<IList<MarketTruckSlot>>(truckSlots);
    }

	public AsyncResult<IList<MarketTruckSlot>> TruckSlots { get; protected set; }
}
