/*
 * Reads a value from an object by path, given as a string or a ValuePath, either untyped or typed,
 * and builds a ValuePath from a string.
 */
using Commons.Utils;
using Commons.Exceptions;

namespace Commons.Utils.Extractors
{
	public interface IDataExtractor
	{
		object GetValue(string path, object obj);

		T GetValue<T>(string path, object obj);

		object GetValue(ValuePath path, object obj);

		T GetValue<T>(ValuePath path, object obj);

		ValuePath GetValuePath(string regex);
	}
}
