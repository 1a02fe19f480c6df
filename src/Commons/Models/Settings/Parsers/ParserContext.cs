using System.Collections.Generic;
using Commons.Models.Locks;

namespace Commons.Models.Settings.Parsers
{
	/// <summary>
	/// State shared by the settings parsers of one load: the locks read so far by id, so that a
	/// lock given as id-ref in any file finds the one defined with that id.
	/// </summary>
	public class ParserContext
	{
		public ParserContext()
		{
			Locks = new Dictionary<int, Lock>();
		}

		public Dictionary<int, Lock> Locks { get; private set; }
	}
}
