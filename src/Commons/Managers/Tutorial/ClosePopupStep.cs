using System;
using Commons.Injector;

namespace Commons.Managers.Tutorial
{
	/// <summary>
	/// A step that ends when a popup of the given type closes.
	/// </summary>
	public class ClosePopupStep : TutorialStep
	{
		private Type popupType;
		private PopupManager popupManager;

		public ClosePopupStep(int goalCode, Type popupType) : base(goalCode)
		{
			this.popupType = popupType;
		}

		protected override void Starting()
		{
			base.Starting();
			popupManager = Context.Instance.GetObject<PopupManager>("popupManager");
			popupManager.onPopupClosed += OnPopupClosed;
		}

		private void OnPopupClosed(object sender, BasicEventArgs e)
		{
			if (popupType.IsInstanceOfType(sender))
			{
				popupManager.onPopupClosed -= OnPopupClosed;
				EndStep();
			}
		}
	}
}
