/*
 * Maps one DateTime to another DateTime.
 */
using System;

namespace Commons.Models.StateMachines.Transitions.Conditions {
	public interface ITimeReference {
		DateTime Apply(DateTime time);
	}
}
