/*
 * Two update modes, Safe and Direct, valued zero and one.
 */
namespace ICSharpCode.SharpZipLib.Zip
{
	public enum FileUpdateMode
	{
		Safe,
		Direct,
	}
}
