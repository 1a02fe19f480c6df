using System;
using System.Collections.Generic;

namespace Commons.Daos
{
	/// <summary>
	/// Keeps the database schema at Version and clears the caches of the listed DAOs. Raise
	/// Version when a DAO adds upgrade SQL for it.
	/// </summary>
	public class PersistenceManager : IPersistenceManager
	{
		public DaoSupport DaoSupport;
		public int Version = 4;
		public List<ICacheControl> Daos = new List<ICacheControl>();

		/// <summary>
		/// Upgrades every SQLite DAO from the version stored in the file, then stores Version.
		/// </summary>
		public void Init()
		{
			int oldVersion = Convert.ToInt32(DaoSupport.QueryForObject("pragma user_version"));
			if (oldVersion >= Version)
			{
				return;
			}
			foreach (ICacheControl dao in Daos)
			{
				ISQLiteDao sqliteDao = dao as ISQLiteDao;
				if (sqliteDao != null)
				{
					sqliteDao.UpgradeTable(oldVersion);
				}
			}
			DaoSupport.Update("pragma user_version = " + Version);
		}

		public void ClearCaches()
		{
			foreach (ICacheControl dao in Daos)
			{
				dao.ClearCache();
			}
		}
	}
}
