/*
 * Draws the side panel. A framed layout of labels is drawn once; then, every frame, it writes the
 * player's values, the touching NPC, the nearest NPC within 10 and the active achievement with its
 * requirements. Every write helper moves its Point's Y down one row, so a caller that reuses one
 * Point writes consecutive rows. Values go to fixed rows that match the order of the static
 * layout, so the two methods must change together.
 */
using System;
using System.Collections.Generic;

namespace TORRATOR
{
    class RightHUDRenderer : IRenderer
    {
        /// <summary>
        /// Area.Width characters: a « at each end with Width − 2 box lines between.
        /// </summary>
        string _Divider;

        bool _IsInitialized;

        /// <summary>
        /// Stat identifier to display name, filled once from the configuration; every requirement
        /// shown must have an entry, since Render reads it by indexer.
        /// </summary>
        Dictionary<string, string> _StatNames;

        public RightHUDRenderer(Rect area) : base(area)
        {
            _Divider = "«";
            for (int i = 0; i < Area.Width - 2; i++)
                _Divider += "─";
            _Divider += "«";

            _StatNames = new Dictionary<string, string>();
            foreach(Configuration.StatConfig statConfig in Program.Configuration.Stats)
            {
                _StatNames.Add(statConfig.Identifier, statConfig.Name);
            }
        }

        /// <summary>
        /// Pads s with spaces, cuts it to Area.Width − 4 and adds the frame sides, so the line is
        /// exactly Area.Width wide; longer text is cut.
        /// </summary>
        private void WriteLine(string s, ConsoleColor color, Point sp)
        {
            s += "                                                                                      ";
            s = s.Substring(0, Area.Width - 4);
            s = "│ " + s + " │";

            if (s.Length > 0)
            {
                RenderLine(s, color, sp);
            }
            else
            {
                RenderLine("                                                           ", color, sp);
            }
            sp.Y += 1;
        }

        /// <summary>
        /// Writes blanks from sp.X up to column Area.Width − 4, leaving the frame columns alone.
        /// Example: width 40 and sp.X 2 give 35 spaces.
        /// </summary>
        private void WriteEmptyInFrame(Point sp)
        {
            string s = "                                                                                      ";
            s = s.Substring(0, Area.Width - 3 - sp.X);

            RenderLine(s, ConsoleColor.White, sp);

            sp.Y += 1;
        }
        /// <summary>
        /// Like WriteEmptyInFrame but with text, padded or cut to the same width; for example,
        /// width 40 at column 15 allows 22 characters.
        /// </summary>
        private void WriteLineInFrame(string s, ConsoleColor color, Point sp)
        {
            s += "                                                                                      ";
            s = s.Substring(0, Area.Width - 3 - sp.X);

            RenderLine(s, color, sp);
            sp.Y += 1;
        }

        public void WriteDivider(Point sp)
        {
            RenderLine(_Divider, ConsoleColor.White, sp);
            sp.Y += 1;
        }

        public void WriteEmpty(Point sp)
        {
            WriteLine("", ConsoleColor.White, sp);
        }

        /// <summary>
        /// this will be rendered once
        /// </summary>
        void RenderStatic()
        {
            // Rows from the top: divider at 0, player labels on 4 to 8, interaction name on 13,
            // nearest-object labels on 22 to 26, achievement text from 31.
            var p = new Point(0, 0);

            WriteDivider(p);
            WriteEmpty(p);
            //new region

            WriteLine("You", ConsoleColor.White, p);
            WriteLine("─────────────────────────────────────────────────────────────────────────────────────", ConsoleColor.White, p);
            WriteLine("Blood:", ConsoleColor.White, p);
            WriteLine("Max blood:", ConsoleColor.White, p);
            WriteLine("XP:", ConsoleColor.White, p);
            WriteLine("Strength:", ConsoleColor.White, p);
            WriteLine("Rank:", ConsoleColor.White, p);

            WriteEmpty(p);
            WriteEmpty(p);
            WriteLine("Interact with", ConsoleColor.White, p);
            WriteLine("─────────────────────────────────────────────────────────────────────────────────────", ConsoleColor.White, p);
            WriteLine("", ConsoleColor.White, p);
            WriteEmpty(p);
            WriteLine("Options:", ConsoleColor.White, p);
            WriteLine("Attack (E)", ConsoleColor.White, p);
            WriteLine("Feed (F)", ConsoleColor.White, p);
            
            WriteEmpty(p);
            WriteEmpty(p);
            WriteLine("Closest object", ConsoleColor.White, p);
            WriteLine("─────────────────────────────────────────────────────────────────────────────────────", ConsoleColor.White, p);
            WriteLine("Distance:", ConsoleColor.White, p);
            WriteLine("Name:", ConsoleColor.White, p);
            WriteLine("Blood:", ConsoleColor.White, p);
            WriteLine("Strength:", ConsoleColor.White, p);
            WriteLine("Health:", ConsoleColor.White, p);
            
            WriteEmpty(p);
            WriteEmpty(p);
            WriteLine("Next achievement", ConsoleColor.White, p);
            WriteLine("─────────────────────────────────────────────────────────────────────────────────────", ConsoleColor.White, p);
            // p.Y is 31 here, so this fills rows 31 to Area.Height − 2 and leaves the last row for
            // the closing divider.
            for (int i = p.Y + 1; i < Area.Height; i++)
                WriteEmpty(p);
            WriteDivider(p);
        }

        public override void Render()
        {
            // The frame and labels are drawn on the first Render only; later frames overwrite just
            // the value cells.
            if(!_IsInitialized)
            {
                RenderStatic();
                _IsInitialized = true;
            }

            //render info
            Game game = Program.Game;

            //----- Player -----
            WriteLineInFrame(String.Format("{0}        ", game.Player.Blood), ConsoleColor.White, new Point(15, 4));
            // The trailing spaces in these formats blank out digits left from a longer earlier
            // value.
            WriteLineInFrame(String.Format("{0}        ", game.Player.MaxBlood), ConsoleColor.White, new Point(15, 5));
            // An xpToLevelUp of −1 shows as NA.
            WriteLineInFrame(String.Format("{0}/{1}        ", game.Player.XP, game.Player.xpToLevelUp != -1 ? game.Player.xpToLevelUp.ToString() : "NA"), ConsoleColor.White, new Point(15, 6));
            WriteLineInFrame(String.Format("{0}        ", game.Player.Strength), ConsoleColor.White, new Point(15, 7));
            WriteLineInFrame(String.Format("{0}        ", game.Player.Rank), ConsoleColor.White, new Point(15, 8));

            //----- Interaction -----
            var npcs = Program.Game.GetNPCsInRange(Program.Game.Player.Position, 1);
            // Any NPC within range 1 counts as touching; the first in Game's list wins.
            var touchingNPC = npcs.Count > 0 ? npcs[0] : null;

            WriteLineInFrame(touchingNPC == null ? "None" : touchingNPC.Name, ConsoleColor.White, new Point(2, 13));

            //nearest
            NPC nearestNPC = touchingNPC;
            // A touching NPC is shown with distance 1 whatever its exact distance; otherwise the
            // search below keeps the closest NPC within 10, starting from a value larger than any
            // such distance.
            double nearestDistance = 1;
            if(touchingNPC == null)
            {
                nearestDistance = 1e11;
                npcs = game.GetNPCsInRange(game.Player.Position, 10);
                foreach (NPC n in npcs)
                {
                    var newDist = n.Position.DistanceTo(game.Player.Position);
                    if (newDist < nearestDistance)
                    {
                        nearestDistance = newDist;
                        nearestNPC = n;
                    }
                }
            }
            // The int cast truncates, so 3.6 shows as 3; with no NPC within 10 the distance shows
            // NA and the other cells are blanked.
            WriteLineInFrame(String.Format("{0}         ", nearestNPC == null ? "NA" : ((int)nearestDistance).ToString()), ConsoleColor.White, new Point(15, 22));
            WriteLineInFrame(String.Format("{0}      ", nearestNPC == null ? "" : nearestNPC.Name), ConsoleColor.White, new Point(15, 23));
            WriteLineInFrame(String.Format("{0}         ", nearestNPC == null ? "" : nearestNPC.Blood.ToString()), ConsoleColor.White, new Point(15, 24));
            WriteLineInFrame(String.Format("{0}         ", nearestNPC == null ? "" : nearestNPC.Strength.ToString()), ConsoleColor.White, new Point(15, 25));
            WriteLineInFrame(String.Format("{0}         ", nearestNPC == null ? "" : nearestNPC.Health.ToString()), ConsoleColor.White, new Point(15, 26));

            //----- Achievement -----
            Point P = new Point(2, 31);
            // The achievement text starts at row 31 and grows downward. Blank rows down to the
            // closing divider clear what is left from a longer earlier achievement.
            foreach (string s in SplitLines(game.ActiveAchievement.Description, P, Area.Width - 2))
            {
                WriteLineInFrame(s, ConsoleColor.White, P);
            }
            WriteEmptyInFrame(P);

            WriteLineInFrame("Required:", ConsoleColor.White, P);
            foreach (KeyValuePair<string, Requirement> requirement in game.ActiveAchievement.Requirements)
            {
                // Each requirement takes two rows: the target, then the current value, with 0 for
                // a stat not yet in Game.Stats.
                WriteLineInFrame(String.Format("{0}: {1}        ", _StatNames[requirement.Key], requirement.Value.Value), ConsoleColor.White, P);
                WriteLineInFrame(String.Format("Current: {0}        ", game.Stats.ContainsKey(requirement.Key) ? game.Stats[requirement.Key] : 0), ConsoleColor.White, P);
            }
            // Blanks every row below the text down to Area.Height − 2, keeping the bottom divider.
            while (P.Y < Area.Height - 1)
                WriteEmptyInFrame(P);
        }

    }
}
