using UnityEngine;

/// <summary>
/// Tween que aplica el salto del plot
/// </summary>
public class PlotJumpTween : JumpTween {
	public PlotController plot;
	public override void LaunchJump () {
		// Ignored while already jumping or when the plot refuses, so a running jump is never
		// restarted.
		if(plot.CanJump() && !enabled){
			base.LaunchJump();
		}
	}
}
