/*
 * Draws a three-row heads-up bar at the top of its area. The frame is drawn on the first Render
 * call only; every call then redraws the middle row with a 50-cell blood gauge, a sickness tag and
 * a right-hand slot that either blinks an event message or shows the score. Player and game state
 * are read from Program.Game on each call, and only two flags are kept between calls.
 */
using System;

namespace TORRATOR {
    class TopHUDRenderer : IRenderer {
        public bool ShowDebugInfo { get; set; }

        /// <summary>
        /// The two fill strings are Area.Width - 4 characters long, so with the two-character end
        /// caps each frame row spans the full width.
        /// </summary>
        string _DividerLeft, _DividerRight, _DividerLine, _DividerDubbleLine;
        bool _Initialized;
        /// <summary>
        /// Flipped on every Render, so event messages alternate between white and blue on
        /// successive calls.
        /// </summary>
        bool _Effect;

        public TopHUDRenderer(Rect area) : base(area) {
            _DividerLeft = "»»";
            _DividerRight = "««";
            _DividerDubbleLine = "";
            _DividerLine = "";

            for (int i = 0; i < Area.Width - 4; i++) {
                _DividerDubbleLine += "═";
                _DividerLine +=       "─";
            }
        }

        public override void Render() {
            Player player = Program.Game.Player;

            // Only the middle row is overwritten afterwards, so the frame needs drawing just once.
            if (!_Initialized) {
                RenderLine(_DividerLeft + _DividerDubbleLine + _DividerRight, ConsoleColor.White, new Point(0, 0));

                RenderLine(_DividerLeft,  ConsoleColor.White, new Point(0,            1));
                RenderLine(_DividerRight, ConsoleColor.White, new Point(Area.Width-2, 1));

                RenderLine(_DividerLeft + _DividerLine + _DividerRight, ConsoleColor.White, new Point(0, 2));

                RenderLine("Vladling", ConsoleColor.Gray, new Point(4, 1));

                _Initialized = true;
            }

            string blood = "";

            for (int i = 0; i < 50; i++) {
                // Cell i is filled when the blood fraction exceeds i/50. For example, 30 of 100
                // blood (0.3) fills cells 0 to 14, giving 15 marks, and zero blood fills none.
                if (player.Blood / (float) player.MaxBlood > i * 1d / 50d) { 
                    blood += "=";
                }
                else {
                    blood += " ";
                }
            }

            // Below half of MaxBlood the gauge turns red.
            if (player.Blood / (float) player.MaxBlood < 0.5) {
                RenderLine($"Blood: [{blood}]", ConsoleColor.Red, new Point(15, 1));
            }
            else {
                RenderLine($"Blood: [{blood}]", ConsoleColor.White, new Point(15, 1));
            }

            if (player.IsSick()) {
                RenderLine("~ SICK ~", ConsoleColor.Magenta, new Point(75, 1));
            }
            else {
                // Spaces erase a tag drawn at the same spot on an earlier call.
                RenderLine("        ", ConsoleColor.Magenta, new Point(75, 1));
            }

            _Effect = !_Effect;

            if (Program.Game.CurrentEvent == EventType.Achievement) {
                RenderLine("Achievement unlocked", _Effect ? ConsoleColor.White : ConsoleColor.Blue, new Point(Area.Width - 25, 1));
            }
            else if (Program.Game.CurrentEvent == EventType.LeveledUp) {
                RenderLine("     Level up", _Effect ? ConsoleColor.White : ConsoleColor.Blue, new Point(Area.Width - 25, 1));
            }
            else {
                // Trailing spaces cover leftover characters from the longer event messages.
                RenderLine($"     Score: {Program.Game.GetScore()}         ", ConsoleColor.White, new Point(Area.Width - 25, 1));
            }
        }
    }
}
