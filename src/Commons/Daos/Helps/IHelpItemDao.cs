/*
 * Persists help items keyed by an integer item id, with lookups, separate insert and update paths,
 * and single or bulk removal.
 */
using Commons.Models.Helps;
using System.Collections.Generic;

namespace Commons.Daos.Helps
{
	public interface IHelpItemDao
	{
		HelpItem Get(int itemId);

		IEnumerable<HelpItem> GetAll();

		void Insert(HelpItem helpItem);

		void Update(HelpItem helpItem);

		void Delete(int itemId);

		void DeleteAll();
	}
}
