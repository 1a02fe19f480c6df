namespace Commons.Models.Locks
{
	/// <summary>
	/// Open on the given platform (a RuntimePlatform name) and device language (a SystemLanguage
	/// name); each may list several names separated by commas, and a null one matches any.
	/// </summary>
	public class EnvironmentUnlockCondition : IUnlockCondition
	{
		public EnvironmentUnlockCondition(string platform, string deviceLanguage)
		{
			Platform = platform;
			DeviceLanguage = deviceLanguage;
		}

		public string Type
		{
			get { return "environment"; }
		}

		public string Platform { get; private set; }

		public string DeviceLanguage { get; private set; }
	}
}
