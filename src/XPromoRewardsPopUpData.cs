using Commons.Models.Goals;
using System.Collections.Generic;

/// <summary>
/// Data object with necessary informations about Popup <see cref="XPromoRewardsPopUp"/>.
/// </summary>
public class XPromoRewardsPopUpData : PopupData
{
#region Fields
	/// <summary>
	/// A lazy query here would run again on each enumeration.
	/// </summary>
	public IEnumerable<Goal> goals;
#endregion
}
