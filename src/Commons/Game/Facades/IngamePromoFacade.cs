using Commons.Services.Banners;

namespace Commons.Game.Facades
{
	/// <summary>
	/// The promotions the game itself shows (unlocks, features). They are known by code only; what
	/// they show is in their popup.
	/// </summary>
	public class IngamePromoFacade
	{
		public IPromoData GetPromoData(int code)
		{
			return new IngamePromoData(code);
		}

		private class IngamePromoData : IPromoData
		{
			public int Code { get; private set; }

			public IngamePromoData(int code)
			{
				Code = code;
			}
		}
	}
}
