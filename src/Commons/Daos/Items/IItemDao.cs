/*
 * Item persistence by id, lookup by grid code, a next-id query, and single or bulk deletion.
 */
using System.Collections.Generic;
using Commons.Models.Items;

namespace Commons.Daos.Items {
	public interface IItemDao {
		Item Get(int id);
		IEnumerable<Item> FindByGrid(int code);
		int GetNextId();
		void Insert(Item item);
		void Update(Item item);
		void Delete(int itemId);
		void DeleteAll();
	}
}
