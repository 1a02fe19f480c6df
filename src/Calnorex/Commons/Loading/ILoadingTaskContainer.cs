using Commons.Events;
using System;
using System.Collections.Generic;

namespace Calnorex.Commons.Loading {
    /// <summary>
    /// Runs a set of named loading tasks, starting those without dependencies first and unlocking
    /// the rest as their dependencies finish.
    /// </summary>
    public interface ILoadingTaskContainer {

        /// <summary>
        /// Event triggered when a task changes it's state, eg: Executed, Completed or Halted
        /// Triples: OnLoader{STATE}
        /// </summary>
        event EventHandler<LoadingTaskEventArgs> OnLoadingTaskEvent;

        /// <summary>
        /// Current execution progress, it's the tasks avgs
        /// </summary>
        float Progress { get; }

        /// <summary>
        /// Currently executing tasks names
        /// </summary>
        HashSet<string> RunningTasks { get; }

        // --------------------------------------------------------------

        /// <summary>
        /// Adds a new loading task to the loader, with a given id.
        /// It's going to be the Dictionary's key.
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="task"></param>
        ILoadingTask AddTask(string taskId, ILoadingTask task);

        /// <summary>
        /// Marks the named tasks as free to run; in normal flow this happens once everything they
        /// depend on has completed.
        /// </summary>
        void UnlockTasks(params string[] tasksIds);

        /// <summary>
        /// Starts the loader and all the tasks, with no dependencies, immediately
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the loader, but continues with the current tasks execution
        /// </summary>
        void Stop();

        /// <summary>
        /// Determines if all the registered tasks has been completed or not
        /// </summary>
        bool IsCompleted { get; }
    }
}
