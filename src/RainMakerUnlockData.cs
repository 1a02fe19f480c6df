using Commons.Services.Banners;

/// <summary>
/// Data of the rain-maker unlock popup: the promotion it shows and where it was placed (null when
/// the tutorial shows it).
/// </summary>
public class RainMakerUnlockData : PopupData
{
	public string Placement { get; private set; }
	public IPromoData PromoData { get; private set; }

	public RainMakerUnlockData(string placement, IPromoData promoData)
	{
		Placement = placement;
		PromoData = promoData;
	}
}
