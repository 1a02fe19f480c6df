/*
 * Persistence contract for IGrid instances keyed by grid code, with listing and bulk delete.
 */
using System.Collections.Generic;
using Commons.Models.Grids;

namespace Commons.Daos.Grids {
	public interface IGridDao {
		IEnumerable<IGrid> GetAll();
		IGrid Get(int gridCode);
		void Insert(IGrid grid);
		void Update(IGrid grid);
		void DeleteAll();
	}
}
