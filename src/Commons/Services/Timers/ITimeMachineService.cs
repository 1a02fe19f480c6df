/*
 * Service contract that lists time machines or looks one up by integer code. It can also create or
 * schedule one at a given time, and switch it awake or asleep with a force flag and context,
 * raising matching events.
 */
using System;
using System.Collections.Generic;
using Commons.Models;
using Commons.Models.Timers;
using Commons.Models.OperationsContext;
using Commons.Events;

namespace Commons.Services.Timers
{
	public delegate void AwakeHandler(object sender, TimeMachineEventArgs args);
	public delegate void AsleepHandler(object sender, TimeMachineEventArgs args);

	public interface ITimeMachineService
	{
		/// <summary>
		/// Awake and Asleep use separate delegate types with the same TimeMachineEventArgs
		/// signature.
		/// </summary>
		event AwakeHandler Awake;
		event AsleepHandler Asleep;
		
		IEnumerable<TimeMachine> GetTimeMachines();

		TimeMachine GetTimeMachine(int code);

		void CreateTimeMachine(int code, DateTime time);

		void ScheduleTimeMachine(int code, DateTime time);
		
		void WakeUp(int code, DateTime time, bool force, IOperationContext context);

		void Sleep(int code, DateTime time, bool force, IOperationContext context);
	}
}
