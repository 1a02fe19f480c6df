namespace Commons.Models.Deliveries
{
	/// <summary>
	/// One stop of a delivery plane's route (named by ICommandService).
	/// </summary>
	public class RoutePoint
	{
	}
}
