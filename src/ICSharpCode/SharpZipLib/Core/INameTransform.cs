/*
 * Maps file names and directory names to transformed names through separate methods.
 */
namespace ICSharpCode.SharpZipLib.Core
{
	public interface INameTransform
	{
		string TransformFile(string name);
		string TransformDirectory(string name);
	}
}
