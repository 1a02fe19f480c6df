namespace Commons.Game.Facades {
    /// <summary>
    /// Social entry point for screens. The token screen only keeps a reference to it.
    /// </summary>
    public class SocialFacade {
    }
}
