/*
 * Delegate that takes a nullable last time and returns a boolean decision about an incident.
 */
using System;

namespace Calnorex.Commons.Models.Incidents {
    public delegate bool IncidentStrategy(DateTime? lastTime);
}
