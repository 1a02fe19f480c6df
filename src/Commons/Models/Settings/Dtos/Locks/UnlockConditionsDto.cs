/*
 * Holds every kind of unlock condition read from the lock schema, one typed list per XML element
 * name, and flattens them into a single IUnlockConditionDto list on request. XmlSerializer fills
 * each list from repeated child elements of that name, with no wrapper element. Within each kind,
 * the elements keep their document order. GetAllUnlockConditionDto concatenates the lists kind by
 * kind, skips any that are null, and caches the result. The output is grouped by kind in that
 * method's order, not in XML order, so interleaved elements of different kinds come out grouped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks
{
    public class UnlockConditionsDto
    {
        [XmlElement(ElementName = "goal", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(GoalUnlockConditionDto))]
        public List<GoalUnlockConditionDto> Goal;

        [XmlElement(ElementName = "stats", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(UserStatsUnlockConditionDto))]
        public List<UserStatsUnlockConditionDto> Stats;

        [XmlElement(ElementName = "feature", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(FeatureUnlockConditionDto))]
        public List<FeatureUnlockConditionDto> Feature;

        [XmlElement(ElementName = "date", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(DateUnlockConditionDto))]
        public List<DateUnlockConditionDto> Date;

        [XmlElement(ElementName = "placedItem", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(PlacedItemUnlockConditionDto))]
        public List<PlacedItemUnlockConditionDto> PlacedItem;

        [XmlElement(ElementName = "stockedItem", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(StockedItemUnlockConditionDto))]
        public List<StockedItemUnlockConditionDto> StockedItem;

        [XmlElement(ElementName = "clientSwitch", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(ClientSwitchUnlockConditionDto))]
        public List<ClientSwitchUnlockConditionDto> ClientSwitch;

        [XmlElement(ElementName = "nested", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(NestedUnlockConditionDto))]
        public List<NestedUnlockConditionDto> Nested;

        [XmlElement(ElementName = "timeMachineState", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(TimeMachineStateUnlockConditionDto))]
        public List<TimeMachineStateUnlockConditionDto> TimeMachineState;

        /// <summary>
        /// The element named state maps to StatefulState, and social maps to SocialUnlock, so these
        /// field names differ from their XML names.
        /// </summary>
        [XmlElement(ElementName = "state", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(StatefulStateUnlockConditionDto))]
        public List<StatefulStateUnlockConditionDto> StatefulState;

        [XmlElement(ElementName = "msgFlag", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(MSGFlagUnlockConditionDto))]
        public List<MSGFlagUnlockConditionDto> MSGFlag;

        [XmlElement(ElementName = "locked", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(LockedUnlockConditionDto))]
        public List<LockedUnlockConditionDto> Locked;

        [XmlElement(ElementName = "social", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(SocialUnlockConditionDto))]
        public List<SocialUnlockConditionDto> SocialUnlock;

        [XmlElement(ElementName = "canBuy", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(CanBuyUnlockConditionDto))]
        public List<CanBuyUnlockConditionDto> CanBuy;

        [XmlElement(ElementName = "canInteract", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(CanInteractUnlockConditionDto))]
        public List<CanInteractUnlockConditionDto> CanInteract;

        [XmlElement(ElementName = "environment", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(EnvironmentUnlockConditionDto))]
        public List<EnvironmentUnlockConditionDto> Environment;
        
        [XmlElement(ElementName = "paying", Namespace = "http://www.calnorex.com/schema/game/lock", Type = typeof(PayingUserUnlockConditionDto))]
        public List<PayingUserUnlockConditionDto> Paying;

        /// <summary>
        /// This is the cache built by the first GetAllUnlockConditionDto call. Because it is
        /// protected, XmlSerializer neither reads nor writes it.
        /// </summary>
        protected List<IUnlockConditionDto> allUnlockConditionDto;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public UnlockConditionsDto()
        {
        }

        public List<IUnlockConditionDto> GetAllUnlockConditionDto()
        {
            // Once the list is built, the same instance is returned every time. Later changes to
            // the typed lists are not reflected, and edits a caller makes to the returned list
            // appear in every later call.
            if (allUnlockConditionDto != null)
            {
                return allUnlockConditionDto;
            }

            // Kinds are appended in this fixed order, which differs from field order: Nested comes
            // before TimeMachineState, SocialUnlock before Locked, and ClientSwitch last. For
            // example, one goal and two date elements give [goal, date, date].
            allUnlockConditionDto = new List<IUnlockConditionDto>();
            AddRange(allUnlockConditionDto, Goal);
            AddRange(allUnlockConditionDto, Stats);
            AddRange(allUnlockConditionDto, Feature);
            AddRange(allUnlockConditionDto, Date);
            AddRange(allUnlockConditionDto, PlacedItem);
            AddRange(allUnlockConditionDto, StockedItem);
            AddRange(allUnlockConditionDto, Nested);
            AddRange(allUnlockConditionDto, TimeMachineState);
            AddRange(allUnlockConditionDto, SocialUnlock);
            AddRange(allUnlockConditionDto, Locked);
            AddRange(allUnlockConditionDto, MSGFlag);
            AddRange(allUnlockConditionDto, CanBuy);
            AddRange(allUnlockConditionDto, StatefulState);
            AddRange(allUnlockConditionDto, CanInteract);
            AddRange(allUnlockConditionDto, Environment);
            AddRange(allUnlockConditionDto, Paying);
            AddRange(allUnlockConditionDto, ClientSwitch);
            return allUnlockConditionDto;
        }

        private static void AddRange<T>(List<IUnlockConditionDto> dest, List<T> src) where T : IUnlockConditionDto
        {
            // A null list adds nothing instead of throwing, so a kind that was never assigned
            // simply contributes no entries.
            if (src == null)
            {
                return;
            }

            // Cast is needed because List<T> does not convert to IEnumerable<IUnlockConditionDto>.
            // T is only constrained to the interface, so variance is not guaranteed.
            dest.AddRange(src.Cast<IUnlockConditionDto>());
        }
    }
}
