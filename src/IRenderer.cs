using System;
using System.Collections.Generic;

namespace TORRATOR
{
    /// <summary>
    /// Base of every renderer: draws into its Area of the console.
    /// </summary>
    abstract class IRenderer
    {
        public Rect Area { get; private set; }

        public IRenderer(Rect area)
        {
            Area = area;
        }

        public abstract void Render();

        /// <summary>
        /// Writes s in the given color at p, relative to the top left corner of Area.
        /// </summary>
        public void RenderLine(string s, ConsoleColor color, Point p)
        {
            Console.ForegroundColor = color;
            Console.SetCursorPosition(Area.X + p.X, Area.Y + p.Y);
            Console.Write(s);
        }

        /// <summary>
        /// Word-wraps text into lines of at most width - p.X - 1 characters, the room left in a
        /// line of the given width that starts at p.X.
        /// </summary>
        public List<string> SplitLines(string text, Point p, int width)
        {
            var lines = new List<string>();
            string line = "";
            foreach (string word in text.Split(' '))
            {
                if (line.Length > 0 && line.Length + 1 + word.Length > width - p.X - 1)
                {
                    lines.Add(line);
                    line = word;
                }
                else
                {
                    line = line.Length > 0 ? line + " " + word : word;
                }
            }
            lines.Add(line);
            return lines;
        }
    }
}
