using System.Collections.Generic;
using Commons.Models.News.Definitions;
using Commons.Utils;
namespace Commons.Services.News
{
    public interface INewsService
    {
        /// <summary>
        /// Looks news up by id; the overload below filters by show point.
        /// </summary>
        NewsDefinition GetNews(int id);

        /// <summary>
        /// Upgrades to the latest news list from City.
        /// </summary>
        /// <returns>True if the news service has been upgraded.</returns>
        AsyncResult<bool> UpgradeTo(int version);

        List<NewsDefinition> GetNews(ShowPoint showPoint);

        /// <summary>
        /// Picks one item for the show point, out of those GetNews would list.
        /// </summary>
        NewsDefinition ChooseNews(ShowPoint showPoint);

        /// <summary>
        /// Provide the parameters associated with a  NewsDefinition.
        /// </summary>
        /// <returns>The Parameters Dictionary</returns>
        /// <param name="news">The target News Definition.</param>
        Dictionary<string, string> GetParameters(NewsDefinition news);

        /// <summary>
        /// Recording a shown item lets it be held back from later choices.
        /// </summary>
        void MarkAsShown(NewsDefinition news);
    }
}
