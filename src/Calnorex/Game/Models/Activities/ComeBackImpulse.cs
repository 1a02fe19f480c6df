namespace Calnorex.Game.Models.Activities {
    /// <summary>
    /// A reason to come back to the game, as IActivityService lists them. Nothing in the game reads
    /// its members yet.
    /// </summary>
    public class ComeBackImpulse {
    }
}
