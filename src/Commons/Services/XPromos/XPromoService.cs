/*
 * GetXPromoInAvailables refreshes IsLocked and WasClaimed on each configured promo from the
 * player's Xp level and a PlayerPrefs flag. It returns a new list of the same objects, so the
 * flags also change on XPromoIns. ClaimReward sets that flag to 1 and saves PlayerPrefs at once.
 */
using System.Collections.Generic;
using Commons.Models.Stats;
using Commons.Models.XPromos;
using Commons.Services.Stats;
using UnityEngine;

namespace Commons.Services.XPromos
{
    /// <summary>
    /// The cross-promotions the game offers, each locked until the player's level reaches it and
    /// claimed once; claims are kept in PlayerPrefs.
    /// </summary>
    public class XPromoService
    {
        public enum XPromoType
        {
            IN
        }

        public List<XPromoIn> XPromoIns { private get; set; }

        public IUserStatsService UserStatsService { private get; set; }

        public List<XPromoIn> GetXPromoInAvailables()
        {
            int level = UserStatsService.GetStats().GetStat<LeveledStat>(StatUnit.Xp).GetLevel().Num;
            foreach (XPromoIn xPromo in XPromoIns)
            {
                // A promo is locked while the level is below LevelUnlocked: level 4 with a
                // LevelUnlocked of 5 is locked, and level 5 is not.
                xPromo.IsLocked = level < xPromo.LevelUnlocked;
                xPromo.WasClaimed = PlayerPrefs.GetInt(GetKey(xPromo.ActionName, XPromoType.IN), 0) == 1;
            }
            return new List<XPromoIn>(XPromoIns);
        }

        public void ClaimReward(string actionName, XPromoType type)
        {
            PlayerPrefs.SetInt(GetKey(actionName, type), 1);
            PlayerPrefs.Save();
        }

        private string GetKey(string actionName, XPromoType type)
        {
            // The key is lowercased, so type IN and action "Share" give "xpromo.in.share", and
            // actions that differ only in case share one flag.
            return string.Format("xpromo.{0}.{1}", type, actionName).ToLower();
        }
    }
}
