/*
 * Computes each tile on demand from layered Perlin noise, so no map is stored and one generator
 * always yields the same tile for a point. The seed is 1 for the demo level, otherwise the clock's
 * ticks modulo 1024.
 */
using System;

namespace TORRATOR
{
    public class LevelGenerator
    {
        long Level;

        public LevelGenerator()
        {
            if (Program.Configuration.DemoLevel)
            {
                Level = 1;
            } else
            {
                Level = DateTime.Now.Ticks % 1024;
            }
        }

        public bool IsTileWalkable(Point p)
        {
            return GetTileType(p) == TileType.Grass;
        }

        public TileType GetTileType(Point p)
        {
            // Coarse layer first: above 0.6 is mountain, below 0.3 water; other values fall
            // through to the finer layers. Example: tile2 0.35 with tile3 0.2 gives Tree.
            var tile = PerlinNoise.perlin(p.X * 0.05, p.Y * 0.05, Level);
            if (tile > 0.6) return TileType.Mountain;
            if (tile < 0.3) return TileType.Water;

            var tile2 = PerlinNoise.perlin(p.X * 0.1, p.Y * 0.1, Level + 1);
            var tile3 = PerlinNoise.perlin(p.X * 0.3, p.Y * 0.3, Level + 2);

            var tile4 = PerlinNoise.perlin(p.X * 0.01, p.Y * 0.01, Level + 3);

            if (tile2 < 0.5)
            {
                if (tile2 > 0.4 || tile3 > 0.4) return TileType.Grass;
                else return TileType.Tree;
            }
            else
            {
                if (tile4 > 0.4 || tile3 > 0.5)
                    return TileType.Grass;
                else
                    return TileType.House;
            }
        }
    }
}
