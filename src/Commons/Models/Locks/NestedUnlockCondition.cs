using System.Collections.Generic;

namespace Commons.Models.Locks
{
	/// <summary>
	/// A group of conditions: with the operator "or" one passing condition is enough, with any
	/// other operator ("and") all must pass.
	/// </summary>
	public class NestedUnlockCondition : IUnlockCondition
	{
		public NestedUnlockCondition(string operatorId)
		{
			OperatorId = operatorId;
			UnlockConditions = new List<IUnlockCondition>();
		}

		public string Type
		{
			get { return "nested"; }
		}

		public string OperatorId { get; private set; }

		public List<IUnlockCondition> UnlockConditions { get; private set; }
	}
}
