using System.IO;
using System.Text;

namespace Commons.Utils
{
	/// <summary>
	/// Stream helpers. Neither closes the streams it is given.
	/// </summary>
	public static class IOHelper
	{
		public static void Copy(Stream input, Stream output)
		{
			input.CopyTo(output);
		}

		public static string ReadText(Stream input, Encoding encoding)
		{
			StreamReader reader = new StreamReader(input, encoding);
			return reader.ReadToEnd();
		}
	}
}
