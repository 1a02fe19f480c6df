using System.IO;
using System.Xml.Serialization;
using Commons.Resource;

namespace Commons.Parser
{
	/// <summary>
	/// Base of the parsers that read an xml text asset into a DTO of type T. LoadFromResources
	/// opens textReader and Deserialize reads it; the subclass closes it.
	/// </summary>
	public abstract class BaseXmlParser<T>
	{
		protected TextReader textReader;

		/// <summary>
		/// Throws FileNotFoundException when the resource is missing, so a missing file is not
		/// taken for an empty one.
		/// </summary>
		protected void LoadFromResources(string path)
		{
			string text = ResourceLoader.LoadText(path);
			if (text == null)
			{
				throw new FileNotFoundException("Resource not found: " + path, path);
			}
			textReader = new StringReader(text);
		}

		protected T Deserialize()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			return (T) serializer.Deserialize(textReader);
		}
	}
}
