namespace Commons.Models.Grids {
	/// <summary>
	/// Tile coordinates with the direction an item faces there. Two positions are equal when x and
	/// y match, whatever their orientation, so a position keeps its identity as a dictionary key
	/// when the path finder rewrites its orientation.
	/// </summary>
	public class TilePosition {
		public int x;
		public int y;
		public Orientation orientation;

		public TilePosition(int x, int y) : this(x, y, Orientation.North) {
		}

		public TilePosition(int x, int y, Orientation orientation) {
			this.x = x;
			this.y = y;
			this.orientation = orientation;
		}

		public TilePosition Clone() {
			return new TilePosition(x, y, orientation);
		}

		public override bool Equals(object obj) {
			TilePosition other = obj as TilePosition;
			return other != null && other.x == x && other.y == y;
		}

		public override int GetHashCode() {
			return x * 397 ^ y;
		}

		public override string ToString() {
			return string.Format("({0},{1},{2})", x, y, orientation);
		}
	}
}
