namespace Calnorex.Commons.Models.Gaming {
    /// <summary>
    /// The gaming network an IGamingAdapter works through. Nothing in the game reads its members yet.
    /// </summary>
    public class GamingNetwork {
    }
}
