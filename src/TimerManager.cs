/*
 * Runs timers by id inside a Unity component. Add and Remove only stage changes; each Update
 * applies staged removals, then staged additions, then completes finished timers. Between
 * BeginTransaction and Commit or Rollback, changes go to separate staging collections that Commit
 * merges and Rollback discards. The last resume time lets a completion report whether the timer
 * ended before the app came back.
 */
using System;
using Commons.Models.Timers;
using Commons.Services.Timers;
using Commons.Transactions;
using Commons.Utils;
using UnityEngine;
using System.Collections.Generic;

public class TimerManager : MonoBehaviour, ITimerManager, ITransactional
{
	protected bool withinTransaction;

	protected Dictionary<string, Timer> activeTimers = new Dictionary<string, Timer>();

	protected Dictionary<string, Timer> timersToAdd = new Dictionary<string, Timer>();

	protected HashSet<string> timersToRemove = new HashSet<string>();

	protected Dictionary<string, Timer> timersToAddTx = new Dictionary<string, Timer>();

	protected HashSet<string> timersToRemoveTx = new HashSet<string>();

	protected DateTime lastResume = DateTime.MinValue;

	public void Add(Timer timer)
	{
		if (withinTransaction)
		{
			Add(timer, timersToAddTx, timersToRemoveTx);
		}
		else
		{
			Add(timer, timersToAdd, timersToRemove);
		}
	}

	protected void Add(Timer timer, Dictionary<string, Timer> toAdd, HashSet<string> toRemove)
	{
		// Re-adding an id cancels its staged removal; a timer already staged under that id is
		// disposed, while an active one is replaced only at activation.
		toRemove.Remove(timer.Id);
		Timer timerToAdd;
		if (toAdd.TryGetValue(timer.Id, out timerToAdd))
		{
			timerToAdd.Dispose();
		}
		toAdd[timer.Id] = timer;
	}

	public void Remove(string id)
	{
		if (withinTransaction)
		{
			Remove(id, timersToAddTx, timersToRemoveTx);
		}
		else
		{
			Remove(id, timersToAdd, timersToRemove);
		}
	}

	protected void Remove(string id, Dictionary<string, Timer> toAdd, HashSet<string> toRemove)
	{
		toAdd.Remove(id);
		toRemove.Add(id);
	}

	public bool IsActive(string id)
	{
		return activeTimers.ContainsKey(id);
	}

	public bool Exists(string id)
	{
		// An id staged for removal still counts until the next Update applies it.
		return IsActive(id) || timersToAdd.ContainsKey(id) || timersToAddTx.ContainsKey(id);
	}

	public void OnApplicationPause(bool paused)
	{
		if (!paused)
		{
			lastResume = DateTimeHelper.Current();
		}
	}

	public void Update()
	{
		// Deactivating first removes timers that completed last frame before this frame's check,
		// so they are not completed again.
		DeactivateTimers(timersToRemove);
		ActivateTimers(timersToAdd);
		CheckActiveTimers();
	}

	protected void ActivateTimers(Dictionary<string, Timer> timers)
	{
		if (timers.Count > 0)
		{
			foreach (Timer timer in timers.Values)
			{
				activeTimers[timer.Id] = timer;
			}
			timers.Clear();
		}
	}

	protected void DeactivateTimers(HashSet<string> timersIds)
	{
		if (timersIds.Count > 0)
		{
			foreach (string timerId in timersIds)
			{
				activeTimers.Remove(timerId);
			}
			timersIds.Clear();
		}
	}

	protected void CheckActiveTimers()
	{
		if (activeTimers.Count > 0)
		{
			foreach (Timer timer in activeTimers.Values)
			{
				if (!timer.IsCompleted())
				{
					continue;
				}
				// Example: End 10:00 and resume 10:05 gives isLate true; before any resume,
				// lastResume is MinValue and isLate is false.
				bool isLate = timer.End < lastResume;
				timer.OnComplete(isLate);
				// Only queued, because removing from activeTimers during this enumeration would
				// throw.
				timersToRemove.Add(timer.Id);
			}
		}
	}

	public void BeginTransaction()
	{
		withinTransaction = true;
	}

	public void Commit()
	{
		// Removals from the transaction are merged before additions, so in the next Update a
		// re-added id is still activated; a removal also drops an add staged before the transaction.
		withinTransaction = false;
		foreach (string id in timersToRemoveTx)
		{
			timersToAdd.Remove(id);
			timersToRemove.Add(id);
		}
		timersToRemoveTx.Clear();
		foreach (Timer timer in timersToAddTx.Values)
		{
			timersToAdd[timer.Id] = timer;
		}
		timersToAddTx.Clear();
	}

	public void Rollback()
	{
		withinTransaction = false;
		// Only the transaction's staging is dropped; changes staged before BeginTransaction still
		// apply on the next Update.
		timersToAddTx.Clear();
		timersToRemoveTx.Clear();
	}

	public void Clear()
	{
		activeTimers.Clear();
		timersToAdd.Clear();
		timersToRemove.Clear();
		timersToAddTx.Clear();
		timersToRemoveTx.Clear();
	}
}
