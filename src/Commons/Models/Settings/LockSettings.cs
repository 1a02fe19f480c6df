using System.Collections.Generic;
using Commons.Models.Locks;

namespace Commons.Models.Settings
{
	/// <summary>
	/// Every lock with an id read by the settings parsers, by id.
	/// </summary>
	public class LockSettings : ISettings
	{
		private readonly Dictionary<int, Lock> locks;

		public LockSettings(Dictionary<int, Lock> locks)
		{
			this.locks = locks;
		}

		/// <summary>
		/// Returns null for an unknown id.
		/// </summary>
		public Lock GetLock(int id)
		{
			Lock lockObject;
			locks.TryGetValue(id, out lockObject);
			return lockObject;
		}
	}
}
