/*
 * Contract for DAOs that upgrade their table, given the previous version number.
 */
namespace Commons.Daos
{
	public interface ISQLiteDao
	{
		void UpgradeTable(int oldVersion);
	}
}
