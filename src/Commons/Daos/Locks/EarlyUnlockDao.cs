using System.Collections.Generic;
using Commons.Preferences;

namespace Commons.Daos.Locks
{
	/// <summary>
	/// Early unlocks kept in memory for each user; every call works on the current user
	/// (GamePrefs.UserId), so one user's unlocks never open another user's locks.
	/// </summary>
	public class EarlyUnlockDao : DictionarybyUserCacheDao<int, int>, IEarlyUnlockDao
	{
		public EarlyUnlockDao() : base(lockId => lockId)
		{
		}

		public ICollection<int> GetAll()
		{
			return new List<int>(GetAll(GamePrefs.UserId));
		}

		public void Insert(int lockId)
		{
			Insert(GamePrefs.UserId, lockId);
		}

		public void DeleteAll()
		{
			DeleteAll(GamePrefs.UserId);
		}
	}
}
