using Commons.Models.Settings.Matchers.Operators;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks
{
    /// <summary>
    /// This Dto represents a UserStats unlock condition
    /// </summary>
    public class UserStatsUnlockConditionDto : IUnlockConditionDto
    {
        /// <summary>
        /// The serializer runs this constructor before it applies attributes. A missing operator
        /// attribute therefore keeps the Ge default, while missing stat attributes stay 0.
        /// </summary>
        public UserStatsUnlockConditionDto()
        {
            Operator = OperatorType.Ge.Name;
        }

        /// <summary>
        /// The value of the user's coin,
        /// used for the unlock condition computing 
        /// </summary>
        [XmlAttribute(AttributeName = "coins")]
        public int Coins { get; set; }

        /// <summary>
        /// The value of the user's credit,
        /// used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "credits")]
        public int Credits { get; set; }

        /// <summary>
        /// The value of the user's energy,
        /// used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "energy")]
        public int Energy { get; set; }

        /// <summary>
        /// The value of the user's XP,
        /// used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "xp")]
        public int Xp { get; set; }

        /// <summary>
        /// The value of the user's XP level,
        /// used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "xp_level")]
        public int XpLevel { get; set; }
        
        /// <summary>
        /// The operator that's used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "operator")]
        public string Operator { get; set; }
    }
}
