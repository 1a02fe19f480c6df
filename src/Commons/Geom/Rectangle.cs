namespace Commons.Geom {
    /// <summary>
    /// Tile rectangle: x and y are its top-left tile, width grows along x and height along y.
    /// </summary>
    public class Rectangle {
        public int x;
        public int y;
        public int width;
        public int height;

        public Rectangle(int x, int y, int width, int height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(int px, int py) {
            return px >= x && px < x + width && py >= y && py < y + height;
        }
    }
}
