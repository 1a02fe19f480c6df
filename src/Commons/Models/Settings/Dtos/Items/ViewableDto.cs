namespace Commons.Models.Settings.Dtos.Items
{
	/// <summary>
	/// The view element of an item. Nothing reads its content yet, so the serializer skips it.
	/// </summary>
	public class ViewableDto
	{
	}
}
