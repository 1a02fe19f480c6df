/*
 * Drives a TimerManager component on a new GameObject by ticking the player loop by hand. The
 * tests check that an added timer becomes active only on a later tick, fires Completed once and
 * then leaves the manager. Transactions stage adds and removes until Commit or Rollback. A timer
 * whose end passed before a resume completes as late.
 */
using System;
using Commons.Models.Timers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>C5: TimerManager hosted on a GameObject by the player loop, with the real Timer.</summary>
	[Collection("engine")]
	public class TimerManagerTests
	{
		static TimerManager Host()
		{
			// Each test gets its own host object, so timers with the same name in different tests
			// never meet.
			return new GameObject("timers").AddComponent<TimerManager>();
		}

		[Fact]
		public void AddedTimerActivatesOnNextUpdateAndCompletesOnce()
		{
			var manager = Host();
			var timer = new Timer("t", DateTime.UtcNow.AddMilliseconds(150));
			int calls = 0; bool late = true;
			timer.Completed += (t, isLate) => { calls++; late = isLate; };
			manager.Add(timer);
			Assert.True(manager.Exists("t"));
			// Add makes the timer exist at once, but it becomes active only after the next
			// player-loop tick.
			Assert.False(manager.IsActive("t"));
			PlayerLoop.Tick();
			Assert.True(manager.IsActive("t"));
			Assert.Equal(0, calls);
			// Sleeps past the 150 ms end. After the following ticks Completed has run exactly
			// once, with isLate false, and the timer is gone.
			System.Threading.Thread.Sleep(200);
			PlayerLoop.Tick();
			PlayerLoop.Tick();
			Assert.Equal(1, calls);
			Assert.False(late);
			Assert.False(manager.Exists("t"));
		}

		[Fact]
		public void TransactionStagesUntilCommitAndRollbackDrops()
		{
			var manager = Host();
			manager.BeginTransaction();
			manager.Add(new Timer("a", DateTime.UtcNow.AddHours(1)));
			// Rollback drops staged adds, so "a" never exists. Inside a transaction, an added
			// timer already reports Exists before Commit.
			manager.Rollback();
			PlayerLoop.Tick();
			Assert.False(manager.Exists("a"));
			manager.BeginTransaction();
			manager.Add(new Timer("b", DateTime.UtcNow.AddHours(1)));
			Assert.True(manager.Exists("b"));
			manager.Commit();
			PlayerLoop.Tick();
			Assert.True(manager.IsActive("b"));
			manager.Remove("b");
			PlayerLoop.Tick();
			Assert.False(manager.Exists("b"));
			manager.Add(new Timer("d", DateTime.UtcNow.AddHours(1)));
			manager.BeginTransaction();
			// A Remove staged in a transaction takes effect on Commit, removing a timer that was
			// added outside it.
			manager.Remove("d");
			manager.Commit();
			PlayerLoop.Tick();
			Assert.False(manager.Exists("d"));
			manager.Add(new Timer("c", DateTime.UtcNow.AddHours(1)));
			manager.Clear();
			PlayerLoop.Tick();
			Assert.False(manager.Exists("c"));
		}

		[Fact]
		public void TimerEndedBeforeResumeCompletesLate()
		{
			var manager = Host();
			var timer = new Timer("late", DateTime.UtcNow.AddMilliseconds(-10));
			bool? late = null;
			timer.Completed += (t, isLate) => late = isLate;
			// The timer ended 10 ms before the pause-and-resume pair. Once added, it completes
			// with isLate true on the first tick.
			PlayerLoop.ApplicationPause(true);
			PlayerLoop.ApplicationPause(false);
			manager.Add(timer);
			PlayerLoop.Tick();
			Assert.True(late);
		}
	}
}
