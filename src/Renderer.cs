using System;
using System.Collections.Generic;
using System.Linq;

namespace TORRATOR
{
    /// <summary>
    /// Lays out the window: the top bar, the map view on the left and the right panel. Once the
    /// player has no blood left, it draws the game-over screen once and nothing after it.
    /// </summary>
    class Renderer
    {
        List<IRenderer> _Renderers;
        IRenderer _GameOverScreen;
        bool _Cleared;
        bool _GameOver;

        public Renderer()
        {
            int width = Program.Configuration.DefaultWindowWidth;
            int height = Program.Configuration.DefaultWindowHeight;

            _Renderers = new List<IRenderer>
            {
                new TopHUDRenderer(new Rect(0, 0, width, 3)),
                new MapRenderer(new Rect(0, 3, width - 40, height - 3)),
                new RightHUDRenderer(new Rect(width - 40, 3, 40, height - 3))
            };

            // The blank lines keep the title above the four lines that the game-over renderer
            // writes around the middle.
            var screen = new List<string> { "G A M E   O V E R" };
            screen.AddRange(Enumerable.Repeat("", 12));
            _GameOverScreen = new GameOverScreenRenderer(new Rect(0, 0, width, height), screen, true);
        }

        public void Render()
        {
            if (_GameOver)
                return;

            if (Program.Game.Player.Blood <= 0)
            {
                Console.Clear();
                _GameOverScreen.Render();
                _GameOver = true;
                return;
            }

            //the top bar draws only its own cells, so clear what was there before the first frame
            if (!_Cleared)
            {
                Console.Clear();
                _Cleared = true;
            }

            foreach (IRenderer renderer in _Renderers)
                renderer.Render();
        }
    }
}
