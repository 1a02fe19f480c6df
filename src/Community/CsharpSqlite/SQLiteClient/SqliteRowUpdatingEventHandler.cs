/*
 * Handler signature for row-updating events using ADO.NET's RowUpdatingEventArgs.
 */
using System.Data.Common;

namespace Community.CsharpSqlite.SQLiteClient
{
	public delegate void SqliteRowUpdatingEventHandler(object sender, RowUpdatingEventArgs e);
}
