/*
 * Handler signature for row-updated events using ADO.NET's RowUpdatedEventArgs.
 */
using System.Data.Common;

namespace Community.CsharpSqlite.SQLiteClient
{
	public delegate void SqliteRowUpdatedEventHandler(object sender, RowUpdatedEventArgs e);
}
