namespace Commons.Models.Settings.Dtos.Items
{
	/// <summary>
	/// A collision element of the item file. Nothing reads its content yet, so the serializer skips it.
	/// </summary>
	public class CollisionDto
	{
	}
}
