namespace Commons.Assets
{
    /// <summary>
    /// Owner of loaded assets, as IAssetsConsumer names it; nothing in the game locks assets yet.
    /// </summary>
    public class AssetsManager
    {
    }
}
