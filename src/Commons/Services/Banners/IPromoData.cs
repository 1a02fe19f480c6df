namespace Commons.Services.Banners
{
	/// <summary>
	/// A promotion shown to the player, known by its code.
	/// </summary>
	public interface IPromoData
	{
		int Code { get; }
	}
}
