/*
 * Looks up a System.Type by its capability name string.
 */
using System;

namespace Commons.Utils.Extractors
{
	public interface IDataExtractorParametizer
	{
		Type GetCapability(string name);
	}
}
