/// <summary>
/// Engagement types for in-app purchase offers.
/// </summary>
public enum IAPEngagementType
{
	/// <summary>
	/// NONE is 0, so an unassigned value of this enum reads as NONE.
	/// </summary>
	NONE = 0,
	OVERLAY = 1,
	END_CARD = 2,
	AUTOMATIC = 3
}
