/// <summary>
/// Names the two drag axes, X and Y.
/// </summary>
public enum DragType {
	X,Y
}
