namespace Commons.Models.Grids {
	/// <summary>
	/// Direction an item faces; x grows toward East and y toward South.
	/// </summary>
	public enum Orientation {
		North,
		South,
		East,
		West,
		NorthEast,
		NorthWest,
		SouthEast,
		SouthWest
	}
}
