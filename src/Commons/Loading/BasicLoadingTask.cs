/*
 * A default loading task: a positive weight marks it asynchronous, Start only flags it as started,
 * and SetUp, TearDown and Update do nothing. Progress jumps from 0 to 1 once Completed is set.
 * Requires and OnComplete return the task itself, so they can be chained.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Commons.Services.Events;
using UnityEngine;

namespace Commons.Loading
{
    public class BasicLoadingTask : ILoadingTask
    {
        public BasicLoadingTask(float weight = 0.0f)
        {
            // A zero weight (the default) or a negative one makes the task synchronous; a weight
            // of 0.5f gives IsAsync true.
            IsAsync = weight > 0;
            Weight = weight;
        }

        public LoadingContainerTask Container { protected get; set; }

        public virtual string Name
        {
            get { return GetType().Name; }
        }

        public string TaskId { get; set; }

        public bool IsAsync { get; protected set; }

        public float Weight { get; protected set; }

        public List<string> Required { get; protected set; }

        public IEventService EventService { get; set; }

        public virtual void Start()
        {
            Started = true;
        }

        public virtual void SetUp()
        {
        }

        public virtual void TearDown()
        {
        }

        public virtual IEnumerator Update()
        {
            yield break;
        }

        public virtual ILoadingTask Requires(params string[] requires)
        {
            // Each call replaces the earlier list rather than adding to it, and Required stays
            // null until this is called.
            Required = new List<string>();
            foreach (string required in requires)
            {
                Required.Add(required);
            }
            return this;
        }

        public TaskCompletedCallback Callback { get; protected set; }
        public virtual ILoadingTask OnComplete(TaskCompletedCallback callback)
        {
            Callback = callback;
            return this;
        }

        public virtual float Progress
        {
            // Progress is all or nothing, but the property is virtual, so a subclass can report
            // values in between.
            get { return Completed ? 1.0f : 0.0f; }
        }

        public virtual bool Completed { get; set; }

        public virtual bool Started { get; protected set; }

        public virtual bool Halted { get; protected set; }

        public virtual bool Unlocked { get; protected set; }

        public void Unlock()
        {
            Unlocked = true;
        }
    }
}
