/*
 * Event handler signature taking a sender and BasicEventArgs for goal checks.
 */
namespace Commons.Services.Goals
{
	public delegate void GoalsCheckedHandler(object sender, BasicEventArgs e);
}
