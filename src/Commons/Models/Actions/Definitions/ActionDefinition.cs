/*
 * Serializable description of one tracked action: id, type, name, category, action, label, value
 * and sample. Most properties can only be set through the full constructor or by subclasses. O1
 * and Data are publicly settable.
 */
using System;
using System.Collections.Generic;

namespace Commons.Models.Actions.Definitions {
	
	[Serializable]
	public class ActionDefinition {
        /// <summary>
        /// Leaves every property null and Sample at 0, not the 1 that the other constructor
        /// defaults to.
        /// </summary>
        public ActionDefinition() {}

		public ActionDefinition(string id, string type, string name, string value=null, string category=null, string action=null, string label=null, float sample=1f) {
			this.Id = id;
			this.Type = type;
			this.Name = name;
			this.Value = value;
			this.Category = category;
			this.Action = action;
			this.Label = label;
			this.Sample = sample;
		}

		public string Id {
			get;
			protected set;
		}

		public string Type {
			get; 
			protected set;
		}

		public string Name {
			get; 
			protected set;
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

		public string Value {
			get;
			protected set;
		}

        public string O1 {
            get;
            set;
        }

        public IDictionary<string, string> Data {
			get;
			set;
		}

        public float Sample {
            get;
            protected set;
        }

		/// <summary>
		/// Category, Action, Label, Sample, O1 and Data are left out of this text.
		/// </summary>
		public override string ToString() {
			return "[ActionDefinition " + Id + " Type=" + Type + " Name=" + Name + " Value=" + Value + "]";
		}
	}

}
