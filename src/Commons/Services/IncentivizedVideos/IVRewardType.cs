namespace Commons.Services.IncentivizedVideos
{
	/// <summary>
	/// What an IIncentivizedVideo rewards. Nothing in the game reads its values yet.
	/// </summary>
	public enum IVRewardType
	{
	}
}
