/*
 * Tracks a daily bonus streak whose Value counts days and wraps into a cycle of the definition's
 * MaxDays. The bonus is looked up from the raw value. The streak only grows, by exactly one per
 * Add, which also stamps LastUpdate. A local flag adds to the base change check until Apply clears
 * it.
 */
using UnityEngine;
using System;
using Commons.Models.Definitions;
using Commons.Models.TradeValues;
using Commons.Utils;

namespace Commons.Models.Stats {
    public class DailyBonusStat : SimpleStat {
        bool hasChanges = false;

        public DailyBonusStat(DailyBonusStatDefinition definition, int value, DateTime lastUpdate) : base(definition, value) {
            this.LastUpdate = lastUpdate;
        }

        public DateTime LastUpdate { get; private set; }

        private DailyBonusStatDefinition DailyBonusStatDefinition {
            get { return ((DailyBonusStatDefinition)Definition); }
        }

        public int CurrentDay {
            // Assumes Value is at least 1. With MaxDays 7, a Value of 7 gives ((7-1)%7)+1 = 7 and
            // a Value of 8 gives 1.
            get { return ((Value - 1) % DailyBonusStatDefinition.MaxDays) + 1; }
        }

        public int MaxDays {
            get { return DailyBonusStatDefinition.MaxDays; }
        }

        public int DaysToLast {
            // For example, day 5 of 7 leaves 2.
            get { return this.MaxDays - this.CurrentDay; }
        }

        public ITradeValue Bonus {
            // Passes Value rather than CurrentDay, so the definition decides how values past
            // MaxDays map to a bonus.
            get { return DailyBonusStatDefinition.GetBonus(Value); }
        }

        public override void Add(int value) {
            base.Add(value);
            this.LastUpdate = DateTimeHelper.Current();
            this.hasChanges = true;
        }

        public override bool CanAdd(int value) {
            // Only a single-day step is accepted.
            return value == 1;
        }

        public override bool CanSubstract(int value) {
            return false;
        }

        public override void Apply() {
            base.Apply();
            // The flag is cleared after the base Apply, so HasChanges turns false once both are
            // settled.
            this.hasChanges = false;
        }

        public override bool HasChanges() {
            return hasChanges || base.HasChanges();
        }

        public void Reset() {
            // Restarts at 1, not 0, so CurrentDay begins at day 1; a pending change is dropped.
            Value = 1;
            Delta = 0;
            LastUpdate = DateTimeHelper.Current();
            // Marks the reset as a change until Apply runs.
            hasChanges = true;
        }
    }
}
