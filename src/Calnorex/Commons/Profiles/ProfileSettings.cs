/*
 * Exposes four read-only cross-promotion settings. Each one re-reads Config.Instance under its own
 * fixed key on every access, so this class holds no state and a changed configuration value shows
 * on the next read.
 */
using Commons;

namespace Calnorex.Commons.Profiles
{
    /// <summary>
    /// Store links of the cross-promoted games, read from the game settings.
    /// </summary>
    public static class ProfileSettings
    {
        public static string XPromoInFruitNinja1
        {
            get { return Config.Instance.Get("xpromo.in.fruitninja1"); }
        }

        public static string XPromoInFruitNinja2
        {
            get { return Config.Instance.Get("xpromo.in.fruitninja2"); }
        }

        public static string XPromoInFruitNinja3
        {
            get { return Config.Instance.Get("xpromo.in.fruitninja3"); }
        }

        public static string XPromoInFruitNinja4
        {
            get { return Config.Instance.Get("xpromo.in.fruitninja4"); }
        }
    }
}
