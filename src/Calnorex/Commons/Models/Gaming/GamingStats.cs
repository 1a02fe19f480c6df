namespace Calnorex.Commons.Models.Gaming {
    /// <summary>
    /// The stats a gaming network returns. Nothing in the game reads its members yet.
    /// </summary>
    public class GamingStats {
    }
}
