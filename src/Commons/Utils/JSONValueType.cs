/*
 * Seven JSON value kinds, with numbers split into Float and Integer.
 */
namespace Commons.Utils
{
	public enum JSONValueType
	{
		String,
		Float,
		Integer,
		Object,
		Array,
		Boolean,
		Null
	}
}
