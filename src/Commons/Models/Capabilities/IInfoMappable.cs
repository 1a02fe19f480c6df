/*
 * Gives a model a settable, string-keyed dictionary of arbitrary info values.
 */
using System.Collections.Generic;

namespace Commons.Models.Capabilities {

	public interface IInfoMappable {
		Dictionary<string, object> Info { get; set; }
	}
}
