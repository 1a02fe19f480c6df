namespace Commons.Models.News.Definitions {
	/// <summary>
	/// One news item, as INewsService looks it up and chooses it. Nothing in the game reads its
	/// members yet.
	/// </summary>
	public class NewsDefinition {
	}
}
