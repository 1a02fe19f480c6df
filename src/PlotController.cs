/// <summary>
/// The view of a plot of land. The plot jumps to draw attention while its crop is ready.
/// </summary>
public class PlotController : ItemController
{
	public bool CropReady { get; set; }

	public bool CanJump()
	{
		return CropReady;
	}
}
