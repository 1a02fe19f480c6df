namespace Commons.Models.Settings.Dtos {
	/// <summary>
	/// The buyable element of a lock or item (ways to pay for it). Nothing reads its content yet,
	/// so the serializer skips it.
	/// </summary>
	public class BuyableDto {
	}
}
