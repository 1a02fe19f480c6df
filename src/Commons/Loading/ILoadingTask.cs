/*
 * Declares a weighted loading unit with progress and lifecycle flags, set-up and tear-down steps,
 * and a coroutine-style Update enumerator. It also declares a parameterless delegate for
 * completion callbacks.
 */
using Commons.Services.Events;

namespace Commons.Loading {
	public delegate void TaskCompletedCallback();

	public interface ILoadingTask {
		string Name { get; }
		bool IsAsync { get; }
		float Weight { get; }
		float Progress { get; }
		bool Completed { get; set; }
		bool Started { get; }
		bool Halted { get; }
		bool Unlocked { get; }
		IEventService EventService { get; set; }

		void Start();
		void SetUp();
		void TearDown();

		System.Collections.IEnumerator Update();

		/// <summary>
		/// Returns ILoadingTask, so Requires and OnComplete calls can be chained.
		/// </summary>
		ILoadingTask Requires(params string[] requires);
		ILoadingTask OnComplete(TaskCompletedCallback callback);
	}
}
