using System.Collections.Generic;
using Commons.Geom;

namespace Commons.Models.Grids {
	/// <summary>
	/// The usable part of a grid: the union of its rectangles, which expansions add to.
	/// </summary>
	public class GridArea {
		public GridArea(Rectangle rectangle) {
			Rectangles = new List<Rectangle> { rectangle };
		}

		public List<Rectangle> Rectangles { get; protected set; }

		public bool Contains(int x, int y) {
			return Rectangles.Exists(r => r.Contains(x, y));
		}
	}
}
