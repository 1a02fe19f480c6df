/*
 * Service contract for collecting by integer code at a time within an operation context, and for
 * synchronizing an item definition to a time.
 */
using System;
using Commons.Models;
using Commons.Models.OperationsContext;
using Commons.Models.Definitions;
using Commons.Events;

namespace Commons.Services.TimeSpawnables
{
	/// <summary>
	/// Both delegates share the TimeSpawnableEventArgs signature, so one method can be bound to
	/// either type.
	/// </summary>
	public delegate void TimeSpawnableAddedHandler(object sender, TimeSpawnableEventArgs args);
	public delegate void TimeSpawnableRemovedHandler(object sender, TimeSpawnableEventArgs args);
	
	public interface ITimeSpawnableService
	{
		void Collect(int code, DateTime time, IOperationContext context);

		void Synchronize(ItemDefinition timeSpawnableItem, DateTime time);
	}
}
