/*
 * Zoom states valued -1, 0 and 1; PLUS is negative and MINUS is positive.
 */
namespace Commons.Game.Facades {
	public enum ZoomType {
		PLUS = -1,
		IDLE = 0,
		MINUS = 1
	}
}
