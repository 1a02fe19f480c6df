namespace Commons.Models.XPromos
{
    /// <summary>
    /// A cross-promotion into another game: unlocked from a player level, claimed once.
    /// </summary>
    public class XPromoIn
    {
        public string ActionName { get; set; }

        public int LevelUnlocked { get; set; }

        public bool IsLocked { get; set; }

        public bool WasClaimed { get; set; }
    }
}
