namespace Commons.Models.Locks
{
	/// <summary>
	/// Open while the switch named Key is enabled.
	/// </summary>
	public class ClientSwitchUnlockCondition : IUnlockCondition
	{
		public ClientSwitchUnlockCondition(string key)
		{
			Key = key;
		}

		public string Type
		{
			get { return "clientSwitch"; }
		}

		public string Key { get; private set; }
	}
}
