using System.Collections.Generic;
using Commons.Models.Settings.Matchers.Operators;

namespace Commons.Models.Locks
{
	/// <summary>
	/// Open when each listed stat stands in the operator's relation to its value, e.g. with Ge and
	/// {"xp_level": 3} from level 3 on. Names are stat unit names, plus "xp_level" for the level
	/// the XP gives.
	/// </summary>
	public class UserStatsUnlockCondition : IUnlockCondition
	{
		public const string XpLevel = "xp_level";

		public UserStatsUnlockCondition(OperatorType operatorType)
		{
			Operator = operatorType;
			Values = new Dictionary<string, int>();
		}

		public string Type
		{
			get { return "stats"; }
		}

		public OperatorType Operator { get; private set; }

		public Dictionary<string, int> Values { get; private set; }
	}
}
