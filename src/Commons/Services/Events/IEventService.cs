/*
 * Tracks a named event with optional values, which default to null.
 */
using System.Collections.Generic;

namespace Commons.Services.Events
{
    public interface IEventService
    {
        void trackEvent(string source, Dictionary<string, object> values = null);
    }
}
