/*
 * Tracks timers keyed by string id: add, remove, check activity or existence, and clear.
 */
using Commons.Models.Timers;

namespace Commons.Services.Timers
{
	public interface ITimerManager
	{
		void Add(Timer timer);
		
		void Remove(string id);
		
		bool IsActive(string id);
		
		bool Exists(string id);

		void Clear();
	}
}
