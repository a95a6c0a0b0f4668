namespace TORRATOR
{
    /// <summary>
    /// Position and size; nothing here checks that the size is positive.
    /// </summary>
    public class Rect
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Rect(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
