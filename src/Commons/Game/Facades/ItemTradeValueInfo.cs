namespace Commons.Game.Facades
{
	/// <summary>
	/// An item a trade gives, as shown to the player: its icon and the parts of its name key
	/// ("&lt;type&gt;.name.&lt;name&gt;").
	/// </summary>
	public class ItemTradeValueInfo
	{
		public string atlasName;
		public string iconName;
		public string type;
		public string name;
	}
}
