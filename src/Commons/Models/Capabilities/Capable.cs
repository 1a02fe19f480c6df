using System;
using System.Collections.Generic;

namespace Commons.Models.Capabilities {
	/// <summary>
	/// Holds capabilities in the order added. A lookup by type returns the first capability
	/// assignable to it, so an interface finds its implementation; an absent one gives null.
	/// </summary>
	public class Capable : ICapable {
		private List<ICapability> capabilities = new List<ICapability>();

		public bool HasCapability<T>() where T : ICapability {
			return HasCapability(typeof(T));
		}

		public bool HasCapability(Type type) {
			return GetCapability(type) != null;
		}

		public T GetCapability<T>() where T : ICapability {
			return (T)GetCapability(typeof(T));
		}

		public object GetCapability(Type type) {
			return capabilities.Find(type.IsInstanceOfType);
		}

		public void AddCapability(ICapability capability) {
			capabilities.Add(capability);
		}

		public IEnumerable<ICapability> GetCapabilities() {
			return capabilities;
		}
	}
}
