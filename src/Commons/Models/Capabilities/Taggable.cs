using System.Collections.Generic;

namespace Commons.Models.Capabilities {
	/// <summary>
	/// Tags of a definition, for example "animal".
	/// </summary>
	public class Taggable : ITaggable {
		public Taggable(IEnumerable<string> tags) {
			Tags = new HashSet<string>(tags);
		}

		public string Name {
			get { return "taggable"; }
		}

		public HashSet<string> Tags { get; private set; }

		public bool HasTag(string tag) {
			return Tags.Contains(tag);
		}
	}
}
