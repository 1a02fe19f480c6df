using System;
using System.Collections.Generic;
using Commons.Utils;

namespace Commons.Services.Events
{
    /// <summary>
    /// Logs each analytics event and hands it on to whoever listens to Tracked.
    /// </summary>
    public class EventService : IEventService
    {
        public event Action<string, Dictionary<string, object>> Tracked;

        public void trackEvent(string source, Dictionary<string, object> values = null)
        {
            Debug.LogFormat("Event {0} {1}", source, values == null ? string.Empty : CollectionsHelper.ToString(values));
            if (Tracked != null)
            {
                Tracked(source, values);
            }
        }
    }
}
