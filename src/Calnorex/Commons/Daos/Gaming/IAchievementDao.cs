/*
 * Declares storage for Unity social-platform achievements, fetched by string id and added with
 * Insert.
 */
using UnityEngine.SocialPlatforms;

namespace Calnorex.Commons.Daos.Gaming {
    public interface IAchievementDao {
        IAchievement Get(string id);
        void Insert(IAchievement achievement);
    }
}
