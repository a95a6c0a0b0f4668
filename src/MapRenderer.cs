/*
 * Draws the map view as a window of the level the size of Area, centred on the player, with the
 * player and NPCs drawn over the terrain. Cells of one color in a row are gathered into a run and
 * written with one RenderLine call, at the column where that run began.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TORRATOR
{
    /// <summary>
    /// Draws the part of the level around the player, the player at its centre, and the NPCs on
    /// it. Runs of one color are written at once.
    /// </summary>
    class MapRenderer : IRenderer
    {
        //indexed by TileType: Grass, Water, Mountain, Tree, House
        const string _TileCharacters = ".~^T#";
        /// <summary>
        /// Both tables are indexed by a TileType's int value, so they need one entry per enum
        /// member, in enum order.
        /// </summary>
        static readonly ConsoleColor[] _TileColors = { ConsoleColor.Green, ConsoleColor.Blue, ConsoleColor.Gray, ConsoleColor.DarkGreen, ConsoleColor.DarkYellow };

        public MapRenderer(Rect area) : base(area)
        { }

        public override void Render()
        {
            Game game = Program.Game;
            // An Area width of 70 with the player at X 100 gives left 65, which puts the player in
            // column 35.
            int left = game.Player.Position.X - Area.Width / 2;
            int top = game.Player.Position.Y - Area.Height / 2;

            var objects = new Dictionary<Point, IObject>();
            foreach (NPC n in game.NPCs)
                objects[n.Position] = n;
            // The player is stored last, so it hides any NPC on its tile; lookups with new Points
            // match because Point compares by X and Y.
            objects[game.Player.Position] = game.Player;

            var run = new StringBuilder();
            for (int y = 0; y < Area.Height; y++)
            {
                ConsoleColor runColor = ConsoleColor.White;
                int runStart = 0;
                for (int x = 0; x < Area.Width; x++)
                {
                    var p = new Point(left + x, top + y);
                    IObject o;
                    char character;
                    ConsoleColor color;
                    if (objects.TryGetValue(p, out o))
                    {
                        character = o.Character;
                        color = o.Color;
                    }
                    else
                    {
                        int tile = (int)game.Level.GetTileType(p);
                        character = _TileCharacters[tile];
                        color = _TileColors[tile];
                    }

                    // A color change flushes the run so far; the first cell of a row never
                    // flushes, since the run is still empty.
                    if (color != runColor && run.Length > 0)
                    {
                        RenderLine(run.ToString(), runColor, new Point(runStart, y));
                        run.Clear();
                        runStart = x;
                    }
                    runColor = color;
                    run.Append(character);
                }
                RenderLine(run.ToString(), runColor, new Point(runStart, y));
                run.Clear();
            }
        }
    }
}
