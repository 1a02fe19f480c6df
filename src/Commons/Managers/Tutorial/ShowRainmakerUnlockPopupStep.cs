/*
 * On start, this builds the rainmaker unlock popup from promo data fetched through the injection
 * context and shows it, passing that popup type to the close-popup base step.
 */
using Commons.Game.Facades;
using Commons.Injector;

namespace Commons.Managers.Tutorial
{
	public class ShowRainmakerUnlockPopupStep : ClosePopupStep
	{
		public ShowRainmakerUnlockPopupStep(int goalCode) : base(goalCode, typeof(RainMakerUnlockPopup))
		{
		}

		protected override void Starting()
		{
			base.Starting();
			ShowRainmakerUnlockPopup();
		}

		private void ShowRainmakerUnlockPopup()
		{
			PopupManager popupManager = Context.Instance.GetObject<PopupManager>("popupManager");
			IngamePromoFacade ingamePromoFacade = Context.Instance.GetObject<IngamePromoFacade>("ingamePromoFacade");
			// The first constructor argument is passed as null; only the promo entry looked up by
			// its fixed code fills the data.
			RainMakerUnlockData data = new RainMakerUnlockData(null, ingamePromoFacade.GetPromoData(7006));
			RainMakerUnlockPopup unlockPopup = popupManager.CreatePopup("rainMakerUnlockPopup", data) as RainMakerUnlockPopup;
			popupManager.ShowPopup(unlockPopup);
		}
	}
}
