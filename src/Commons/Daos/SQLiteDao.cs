using System.Collections.Generic;

namespace Commons.Daos
{
	/// <summary>
	/// Base of the DAOs that store in SQLite through DaoSupport. Rows read once are kept in cache
	/// until ClearCache.
	/// </summary>
	public abstract class SQLiteDao<T> : ISQLiteDao, ICacheControl
	{
		protected T cache;

		public DaoSupport DaoSupport { get; set; }

		/// <summary>
		/// The SQL that brings the table up from the given schema version; none when it is current.
		/// </summary>
		protected abstract IEnumerable<string> GetUpgradeSqls(int oldVersion);

		public void UpgradeTable(int oldVersion)
		{
			foreach (string sql in GetUpgradeSqls(oldVersion))
			{
				DaoSupport.Update(sql);
			}
		}

		public virtual void ClearCache()
		{
			cache = default(T);
		}
	}
}
