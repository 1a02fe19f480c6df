using Commons.Geom;

namespace Commons.Models.Definitions {
	/// <summary>
	/// A grid expansion: the rectangle it adds to the grid's area.
	/// </summary>
	public class ExpansionDefinition {
		public ExpansionDefinition(int code, Rectangle area) {
			Code = code;
			Area = area;
		}

		public int Code { get; protected set; }
		public Rectangle Area { get; protected set; }
	}
}
