/*
 * Draws a fixed list of lines in white, top-left aligned or, if centered, as a block placed by its
 * widest line and line count.
 */
using System;
using System.Collections.Generic;

namespace TORRATOR
{
    class ScreenRenderer : IRenderer
    {
        List<string> _Screen;
        bool _Centered;

        public ScreenRenderer(Rect area, List<string> screen, bool centered = false) : base(area)
        {
            _Screen = screen;
            _Centered = centered;
        }

        public override void Render()
        {
            int xOff = 0;
            int yOff = 0;

            if (_Centered)
            {
                //calculate width
                int width = 0;
                foreach (string line in _Screen)
                    width = line.Length > width ? line.Length : width;

                // Example: 60 rows, 10 lines and a widest line of 40 in 150 columns give offsets
                // 25 and 55; lines stay left-aligned inside the block.
                yOff = (Area.Height - _Screen.Count) / 2;
                xOff = (Area.Width - width) / 2;
            }

            int cnt = 0;
            foreach (string line in _Screen)
            {
                RenderLine(line, ConsoleColor.White, new Point(xOff, yOff + cnt));
                cnt++;
            }
        }
    }
}
