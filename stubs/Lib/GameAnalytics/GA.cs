// Stand-in for the GameAnalytics Unity SDK (GA, GA.SettingsGA, GA.API.Design/Error/Business/User):
// every call is only recorded, in GA.Recorded, for tests to read.
using System.Collections.Generic;

public static class GA
{
	/// <summary>One line per call, e.g. "Design.NewEvent Harvest:Corn 3".</summary>
	public static readonly List<string> Recorded = new List<string>();

	public static readonly GA_Settings SettingsGA = new GA_Settings();

	public static readonly GA_API API = new GA_API();

	internal static void Record(string format, params object[] args)
	{
		Recorded.Add(string.Format(format, args));
	}
}

public class GA_Settings
{
	private string build;

	public string Build
	{
		get { return build; }
		set { build = value; GA.Record("SettingsGA.Build {0}", value); }
	}

	public void SetCustomArea(string customArea)
	{
		GA.Record("SettingsGA.SetCustomArea {0}", customArea);
	}

	public void SetCustomUserID(string customID)
	{
		GA.Record("SettingsGA.SetCustomUserID {0}", customID);
	}
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
	public readonly GA_Error Error = new GA_Error();
	public readonly GA_Business Business = new GA_Business();
	public readonly GA_User User = new GA_User();
}

public class GA_Design
{
	public void NewEvent(string eventName, float eventValue)
	{
		GA.Record("Design.NewEvent {0} {1}", eventName, eventValue);
	}
}

public class GA_Error
{
	public enum SeverityType { critical, error, warning, info, debug }

	public void NewEvent(SeverityType severity, string message)
	{
		GA.Record("Error.NewEvent {0} {1}", severity, message);
	}
}

public class GA_Business
{
	public void NewEvent(string eventName, string currency, int amount)
	{
		GA.Record("Business.NewEvent {0} {1} {2}", eventName, currency, amount);
	}
}

public class GA_User
{
	public enum Gender { Unknown, Male, Female }

	public void NewUser(Gender gender, int? birthYear, int? friendCount = null)
	{
		GA.Record("User.NewUser {0} {1} {2}", gender, birthYear, friendCount);
	}
}
