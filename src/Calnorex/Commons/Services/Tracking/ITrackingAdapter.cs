/*
 * A tracking backend with a Start call that runs an action definition with its values as an
 * enumerator for coroutine-style execution.
 */
using System.Collections;
using System.Collections.Generic;
using Commons.Models.Actions.Definitions;

namespace Calnorex.Commons.Services.Tracking {
    public interface ITrackingAdapter {
        void Start();
        IEnumerator Execute(ActionDefinition action, IDictionary<string, object> values);
    }
}
