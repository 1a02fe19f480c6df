/*
 * TimeMachine persistence keyed by an int code, with listing, insert, update and bulk delete.
 */
using System.Collections.Generic;
using Commons.Models.Timers;

namespace Commons.Daos.Timers {
	public interface ITimeMachineDao {
		IEnumerable<TimeMachine> GetAll();
		TimeMachine Get(int code);
		void Insert(TimeMachine timeMachine);
		void Update(TimeMachine timeMachine);
		void DeleteAll();
	}
}
