/*
 * Defines one parameterless Execute step for each fix object to implement.
 */
namespace Commons.Loading.UpgradeVersionFixes
{
	public interface IVersionFixable
	{
		void Execute();
	}
}
