using System;
using System.Collections;
using System.Collections.Generic;
using Commons.Services.Events;
using Commons.Services.Unity;

namespace Commons.Loading
{
    /// <summary>
    /// Runs its tasks on CoroutineRunner, each once the tasks it requires are completed: SetUp,
    /// Start, the Update coroutine, then Completed, the callback and TearDown. A synchronous task
    /// holds the others back until it ends; async ones (a positive weight) run side by side.
    /// Complete is raised when every task is completed.
    /// </summary>
    public class LoadingContainerTask : ILoadingContainerTask
    {
        private readonly List<BasicLoadingTask> tasks = new List<BasicLoadingTask>();
        private bool stopped;

        public event Action<object, EventArgs> Complete;

        public ICoroutineRunner CoroutineRunner { private get; set; }

        /// <summary>
        /// Handed to every task added after it is set.
        /// </summary>
        public IEventService EventService { private get; set; }

        public int NumChildren
        {
            get { return tasks.Count; }
        }

        /// <summary>
        /// Each task counts by its weight; when no task has weight, by their number.
        /// </summary>
        public float Progress
        {
            get
            {
                float total = 0, done = 0, completed = 0;
                foreach (BasicLoadingTask task in tasks)
                {
                    total += Math.Max(task.Weight, 0);
                    done += Math.Max(task.Weight, 0) * task.Progress;
                    completed += task.Completed ? 1 : 0;
                }
                return total > 0 ? done / total : tasks.Count > 0 ? completed / tasks.Count : 1;
            }
        }

        public ILoadingTask AddTask(string taskId, BasicLoadingTask newTask)
        {
            newTask.TaskId = taskId;
            newTask.Container = this;
            newTask.EventService = EventService;
            tasks.Add(newTask);
            return newTask;
        }

        public void Start()
        {
            stopped = false;
            CoroutineRunner.Execute(Run());
        }

        /// <summary>
        /// No further task is started; those running go on to their end.
        /// </summary>
        public void Stop()
        {
            stopped = true;
        }

        private IEnumerator Run()
        {
            while (!stopped)
            {
                BasicLoadingTask next = tasks.Find(task => !task.Started && IsReady(task));
                if (next != null)
                {
                    next.SetUp();
                    next.Start();
                    if (next.IsAsync)
                    {
                        CoroutineRunner.Execute(RunTask(next));
                    }
                    else
                    {
                        yield return RunTask(next);
                    }
                }
                else if (tasks.TrueForAll(task => task.Completed))
                {
                    if (Complete != null)
                    {
                        Complete(this, EventArgs.Empty);
                    }
                    yield break;
                }
                else
                {
                    yield return null;
                }
            }
        }

        private bool IsReady(BasicLoadingTask task)
        {
            return task.Required == null
                || task.Required.TrueForAll(id => tasks.Exists(other => other.TaskId == id && other.Completed));
        }

        private IEnumerator RunTask(BasicLoadingTask task)
        {
            yield return task.Update();
            task.Completed = true;
            if (task.Callback != null)
            {
                task.Callback();
            }
            task.TearDown();
        }
    }
}
