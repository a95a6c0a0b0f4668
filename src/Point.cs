using System;

namespace TORRATOR
{
    /// <summary>
    /// A map or screen position. A class, so that a renderer can move a caller's cursor by
    /// changing its Y.
    /// </summary>
    public class Point
    {
        public int X { get; set; }
        public int Y { get; set; }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public double DistanceTo(Point other)
        {
            return Math.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y));
        }

        public override bool Equals(object obj)
        {
            var other = obj as Point;
            return other != null && other.X == X && other.Y == Y;
        }

        public override int GetHashCode()
        {
            return X * 31 + Y;
        }
    }
}
