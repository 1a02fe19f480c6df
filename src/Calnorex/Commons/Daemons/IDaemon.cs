/*
 * Contract for a controllable worker: a read-only DaemonState plus lifecycle and application-pause
 * calls.
 */
namespace Calnorex.Commons.Daemons
{
	public interface IDaemon
	{
		DaemonState State { get; }

		void Start();
		void Pause();
		void Resume();
		void Stop();
		void OnApplicationPause();
		void OnApplicationResume();
	}
}
