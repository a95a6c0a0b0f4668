/*
 * Computes 2D gradient noise for a seed. A shuffled permutation table, cached per seed, hashes
 * each integer cell corner to one of four diagonal gradients. perlin then blends the four corner
 * contributions with a smoothed weight and shifts the result toward 0..1.
 */
using System;
using System.Collections.Generic;

namespace TORRATOR
{
    /// <summary>
    /// 2D gradient (Perlin) noise scaled to 0..1. The permutation is shuffled from the seed, so
    /// each seed gives another map, and the same arguments always give the same value.
    /// </summary>
    public static class PerlinNoise
    {
        static Dictionary<long, int[]> _Permutations = new Dictionary<long, int[]>();

        static int[] GetPermutation(long seed)
        {
            int[] p;
            if (_Permutations.TryGetValue(seed, out p))
                return p;

            // The table has 512 entries because a lookup such as p[p[xi + 1] + yi + 1] can reach
            // index 255 + 255 + 1 = 511.
            p = new int[512];
            for (int i = 0; i < 256; i++)
                p[i] = i;

            var random = new System.Random((int)seed);
            // This is a Fisher-Yates shuffle, so the same seed always gives the same order.
            for (int i = 255; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int t = p[i]; p[i] = p[j]; p[j] = t;
            }

            //repeat the table so that corner lookups never wrap
            for (int i = 0; i < 256; i++)
                p[256 + i] = p[i];

            _Permutations[seed] = p;
            return p;
        }

        static double Fade(double t)
        {
            // This is 6t^5 - 15t^4 + 10t^3: it is 0 at t=0 and 1 at t=1, and flat at both ends, so
            // neighbouring cells join smoothly.
            return t * t * t * (t * (t * 6 - 15) + 10);
        }

        static double Lerp(double a, double b, double t)
        {
            return a + t * (b - a);
        }

        static double Grad(int hash, double x, double y)
        {
            switch (hash & 3)
            {
                case 0: return x + y;
                case 1: return -x + y;
                case 2: return x - y;
                default: return -x - y;
            }
        }

        public static double perlin(double x, double y, long seed)
        {
            int[] p = GetPermutation(seed);

            int xi = (int)Math.Floor(x) & 255;
            int yi = (int)Math.Floor(y) & 255;
            double xf = x - Math.Floor(x);
            double yf = y - Math.Floor(y);
            double u = Fade(xf);
            double v = Fade(yf);

            double bottom = Lerp(Grad(p[p[xi] + yi], xf, yf), Grad(p[p[xi + 1] + yi], xf - 1, yf), u);
            double top = Lerp(Grad(p[p[xi] + yi + 1], xf, yf - 1), Grad(p[p[xi + 1] + yi + 1], xf - 1, yf - 1), u);

            // At an integer point xf, yf, u and v are all 0, so the corner gradient term is 0 and
            // the result is (0 + 1) / 2 = 0.5.
            return (Lerp(bottom, top, v) + 1) / 2;
        }
    }
}
