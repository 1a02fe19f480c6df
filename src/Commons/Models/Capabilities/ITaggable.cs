/*
 * Capability that holds a set of string tags and tests whether a tag is present.
 */
using System.Collections.Generic;

namespace Commons.Models.Capabilities { 
	public interface ITaggable : ICapability {
		HashSet<string> Tags { get; }
		bool HasTag( string tag );
	}
}
