namespace Commons.Game.Facades
{
	/// <summary>
	/// The stats a trade gives or costs, as shown to the player.
	/// </summary>
	public class StatsTradeValueInfo
	{
		public int XP;
		public int Coins;
		public int Credits;
	}
}
