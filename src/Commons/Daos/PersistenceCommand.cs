/*
 * Parameterless void delegate type used for persistence actions.
 */
namespace Commons.Daos
{
	public delegate void PersistenceCommand();
}
