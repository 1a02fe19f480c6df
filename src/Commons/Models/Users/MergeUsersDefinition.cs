using System;
using System.Collections.Generic;
using Commons.Models.Social;
using Commons.Models.Stats;

namespace Commons.Models.Users
{
	/// <summary>
	/// The two accounts of a merge conflict: the local one, with its stats, and the one the server
	/// already holds for the same credentials. A resolver picks one and logs in again with a
	/// MergeAction for TargetTelrilorId.
	/// </summary>
	public class MergeUsersDefinition
	{
		public long TelrilorId { get; private set; }

		public long UserId { get; private set; }

		public long TargetTelrilorId { get; private set; }

		public UserStats LocalStats { get; private set; }

		public Credentials Credentials { get; private set; }

		/// <summary>
		/// Reads the server's merge data: telrilorId and userId of the account that owns the
		/// credentials, and targetTelrilorId, the account the login was aimed at.
		/// </summary>
		public static MergeUsersDefinition Parse(Dictionary<string, object> data, UserStats localStats, Credentials credentials)
		{
			var def = new MergeUsersDefinition();
			def.TelrilorId = Convert.ToInt64(data["telrilorId"]);
			def.UserId = Convert.ToInt64(data["userId"]);
			def.TargetTelrilorId = Convert.ToInt64(data["targetTelrilorId"]);
			def.LocalStats = localStats;
			def.Credentials = credentials;
			return def;
		}

		public override string ToString()
		{
			return string.Format("[MergeUsersDefinition: TelrilorId={0}, UserId={1}, TargetTelrilorId={2}, Credentials={3}]", TelrilorId, UserId, TargetTelrilorId, Credentials);
		}
	}
}
