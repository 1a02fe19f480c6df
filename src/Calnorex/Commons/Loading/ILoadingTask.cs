using System;
using System.Collections;
using System.Collections.Generic;

namespace Calnorex.Commons.Loading {
    /// <summary>
    /// A unit of staged loading: it waits on named dependencies, is unlocked, then goes SetUp, Run
    /// and TearDown while reporting Progress from 0 to 1.
    /// </summary>
    public interface ILoadingTask {

        /// <summary>
        /// Task's name to indetify the task in the loading stack
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Weight of this task relative to the other tasks
        /// </summary>
        float Weight { get; }

        /// <summary>
        /// Container where this task must be added
        /// </summary>
        ILoadingTaskContainer Container { get; set; }

        // ---------------------------------------------------

        /// <summary>
        /// Lifecycle method. Called before Run()
        /// Sets up the task. Injects container and results.
        /// </summary>
        void SetUp();

        /// <summary>
        /// Lifecycle method. Called after Run()
        /// Clears results.
        /// </summary>
        void TearDown();

        /// <summary>
        /// Core method. Executes the task.
        /// </summary>
        IEnumerator Run();

        /// <summary>
        /// Aborts the task execution
        /// </summary>
        void Halt();

        /// <summary>
        /// List of task identifiers that this tasks
        /// must wait for to execute
        /// </summary>
        IList<string> Dependencies { get; }

        /// <summary>
        /// Appends new dependency tasks
        /// </summary>
        /// <param name="dependencies"></param>
        ILoadingTask AddDependencies(params string[] dependencies);

        /// <summary>
        /// Unlocks this task for execution,
        /// after all the tasks this task depends upon
        /// has been completed.
        /// </summary>
        void Unlock();

        /// <summary>
        /// Executed when this task is completed
        /// </summary>
        /// <param name="callback"></param>
        void OnComplete(Action callback);

        /// <summary>
        /// Execution progress in a range from 0.0f to 1.0f
        /// </summary>
        float Progress { get; }

        /// <summary>
        /// Determines whether the task has been completed or not
        /// </summary>
        bool IsCompleted { get; }

        /// <summary>
        /// Determines whether the task has been started or not
        /// </summary>
        bool IsStarted { get; set; }

        /// <summary>
        /// Determines whether the task has been halted or not
        /// </summary>
        bool IsHalted { get; }

        /// <summary>
        /// Returns whether the task has been unlocked or not.
        /// </summary>
        bool IsUnlocked { get; }
    }
}
