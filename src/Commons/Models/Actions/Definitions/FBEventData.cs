/*
 * Payload for one Facebook event: a name, a double value and optional string parameters. The
 * Android tracker puts the parameters into a Bundle when they are not null.
 */
using System.Collections.Generic;

namespace Commons.Models.Actions.Definitions {
	public class FBEventData {
		public FBEventData(string name, double value=0) {
			this.Name = name;
			this.Value = value;
		}

		public FBEventData(string name, double value, IDictionary<string,string> parameters) : this(name, value) {
			this.Parameters = parameters;
		}

		public string Name { get; protected set; }

		public double Value { get; protected set; }

		public IDictionary<string, string>  Parameters { get; protected set; }

		/// <summary>
		/// Parameters are not included in this text.
		/// </summary>
		public override string ToString() {
			return string.Format("[FBEventData: Name={0}, Value={1}]", Name, Value);
		}
	}
}
