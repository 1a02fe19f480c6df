/*
 * Turns the current row of a DbDataReader into a T.
 */
using System.Data.Common;

namespace Commons.Daos {
	public interface IRowMapper<T> {
		T MapRow(DbDataReader reader);
	}
}
