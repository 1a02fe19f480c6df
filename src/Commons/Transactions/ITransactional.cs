/*
 * Begin, commit or roll back a transaction, with no arguments or results.
 */
namespace Commons.Transactions
{
	public interface ITransactional
	{
		void BeginTransaction();

		void Commit();

		void Rollback();
	}
}
