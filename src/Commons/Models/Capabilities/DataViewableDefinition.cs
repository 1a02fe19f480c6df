using System.Collections.Generic;
using System.Globalization;

namespace Commons.Models.Capabilities {
	/// <summary>
	/// Free key/value data of a definition's view (the "data" element of the item settings), such
	/// as the ambient sound of an animal.
	/// </summary>
	public class DataViewableDefinition : ICapability {
		private readonly Dictionary<string, object> values;

		public DataViewableDefinition(Dictionary<string, object> values) {
			this.values = values;
		}

		public string Name {
			get { return "dataViewable"; }
		}

		/// <summary>
		/// Null when the key is not set.
		/// </summary>
		public object GetValueOf(string key) {
			object value;
			values.TryGetValue(key, out value);
			return value;
		}

		/// <summary>
		/// The value as a number (written as text in the settings); 0 when the key is not set.
		/// </summary>
		public int GetIntValueOf(string key) {
			object value = GetValueOf(key);
			return value == null ? 0 : System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}
