/*
 * Records tracking data from a named source as a dictionary of values.
 */
using System.Collections.Generic;

namespace Calnorex.Commons.Services.Tracking {
    public interface ITrackingService {
        void Track(string source, IDictionary<string, object> values);
    }
}
