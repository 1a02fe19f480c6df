namespace Commons.Models.Commerce
{
	/// <summary>
	/// A way to buy an item (named by IBuyable).
	/// </summary>
	public class BuyMethod
	{
	}
}
