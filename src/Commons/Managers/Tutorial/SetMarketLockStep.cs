/*
 * A tutorial step that, once started, fetches the market controller from the injection context,
 * switches the market off or on, and ends itself straight away.
 */
using Commons.Injector;

namespace Commons.Managers.Tutorial
{
	public class SetMarketLockStep : TutorialStep
	{
		/// <summary>
		/// True disables the market; false enables it.
		/// </summary>
		private bool _locked;

		public SetMarketLockStep(int goalCode, bool locked) : base(goalCode)
		{
			_locked = locked;
		}

		protected override bool endAtOnce
		{
			get { return true; }
		}

		protected override void Starting()
		{
			base.Starting();
			SetMarketLock();
		}

		private void SetMarketLock()
		{
			MarketController marketController = Context.Instance.GetObject<MarketController>("marketController");
			
			if(_locked)
				marketController.DisableMarket();
			else
				marketController.EnableMarket();
			
			EndStep();
		}
	}
}
