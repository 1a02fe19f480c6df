/*
 * Carries category, action, optional label and a long value for an analytics event. The tracker
 * also reads these fields for timings, with Value as milliseconds and Action as the name.
 */
using UnityEngine;

namespace Commons.Models.Actions.Definitions {
    public class GAEventData {

        /// <summary>
        /// Label defaults to null and value to 0.
        /// </summary>
        public GAEventData(string category, string action, string label = null, long value = 0) {
            this.Category = category;
            this.Action = action;
            this.Label = label;
            this.Value = value;
        }

        public string Category {
            get; 
            protected set;
        }

        public string Action {
            get; 
            protected set;
        }

        public string Label {
            get; 
            protected set;
        }

        public long Value {
            get; 
            protected set;
        }
    }
}
