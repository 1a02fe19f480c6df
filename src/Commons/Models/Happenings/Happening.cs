namespace Commons.Models.Happenings
{
	/// <summary>
	/// A happening of the user, kept by id and type (named by IHappeningDao).
	/// </summary>
	public class Happening
	{
	}
}
