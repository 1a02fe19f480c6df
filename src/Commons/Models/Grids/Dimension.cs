namespace Commons.Models.Grids {
	/// <summary>
	/// Size of a grid in tiles: Width along x, Length along y.
	/// </summary>
	public class Dimension {
		public Dimension(int width, int length) {
			Width = width;
			Length = length;
		}

		public int Width { get; protected set; }
		public int Length { get; protected set; }
	}
}
