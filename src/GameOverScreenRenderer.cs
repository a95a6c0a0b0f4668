/*
 * Draws the end screen: the base class's fixed lines, then how long the game lasted and the score,
 * centered around the middle row of the area.
 */
using System;
using System.Collections.Generic;

namespace TORRATOR
{
    class GameOverScreenRenderer : ScreenRenderer
    {
        public GameOverScreenRenderer(Rect area, List<string> screen, bool centered = false) : base(area, screen, centered)
        { }

        /// <summary>
        /// Centers s horizontally, shifted one column left, and places it relY rows from the
        /// middle; for example, a width of 150 and the 15-character "With a score of" give Area.X +
        /// 66.
        /// </summary>
        private void RenderLineCentered(string s, ConsoleColor color, int relY)
        {
            RenderLine(s, color, new Point(Area.X + ((Area.Width - s.Length) / 2) - 1, Area.Y + (Area.Height / 2) + relY));
        }

        public override void Render()
        {
            base.Render();

            //you reached level
            RenderLineCentered("You managed to exist for", ConsoleColor.White, -2);

            var duration = Program.Game.Duration;
            // Example: 125 seconds show as "2 minutes and 5 seconds".
            string durationString = (duration / 60).ToString() + " minutes and " + (duration % 60).ToString() + " seconds";

            RenderLineCentered(durationString, ConsoleColor.White, -1);

            RenderLineCentered("With a score of", ConsoleColor.White, 1);
            

            RenderLineCentered(Program.Game.GetScore().ToString(), ConsoleColor.Red, 2);
        }
    }
}
