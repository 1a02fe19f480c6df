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
        [XmlAttribute(AttributeName = "coins", Type = typeof(int))]
        public int Coins { get; set; }

        /// <summary>
        /// The value of the user's credit,
        /// used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "credits", Type = typeof(int))]
        public int Credits { get; set; }

        /// <summary>
        /// The value of the user's energy,
        /// used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "energy", Type = typeof(int))]
        public int Energy { get; set; }

        /// <summary>
        /// The value of the user's XP,
        /// used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "xp", Type = typeof(int))]
        public int Xp { get; set; }

        /// <summary>
        /// The value of the user's XP level,
        /// used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "xp_level", Type = typeof(int))]
        public int XpLevel { get; set; }
        
        /// <summary>
        /// The operator that's used for the unlock condition computing
        /// </summary>
        [XmlAttribute(AttributeName = "operator", Type = typeof(string))]
        public string Operator { get; set; }
    }
}
