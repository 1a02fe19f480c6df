/*
 * Object matrix with get, set and remove at x,y, plus width and height.
 */
namespace Commons.Models.Grids {
	public interface IMatrix {
		object GetObjectAt(int x, int y);
		void SetObjectAt(int x, int y, object val);
		object RemoveObjectAt(int x, int y);
		int GetWidth();
		int GetHeight();
	}

}
