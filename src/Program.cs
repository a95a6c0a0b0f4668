/*
 * Entry point: loads the configuration, sizes the console and creates the shared objects in static
 * fields that the rest of the game reads through Program. It then runs a loop of input, game
 * update and drawing with a 100 ms pause and never returns.
 */
using System;

namespace TORRATOR
{
    class Program
    {
        public static Game Game;
        public static Configuration Configuration;
        public static Renderer Renderer;
        public static Controller Controller;
        public static SoundPlayer SoundPlayer;

        static void Main(string[] args)
        {
            //get settings
            Configuration = Configuration.ReadFromXmlFile("Configuration.xml");

            //set window size
            // One call for both sides: under Mono the single-side setters always throw.
            Console.SetWindowSize(Program.Configuration.DefaultWindowWidth, Program.Configuration.DefaultWindowHeight);
            Console.CursorVisible = false;

            try
            {
                // Any failure here is ignored and the window stays where it is.
                Console.SetWindowPosition(0, 0);
            }catch(Exception)
            { }

            //init
            Renderer = new Renderer();
            Controller = new Controller();
            SoundPlayer = new SoundPlayer();
            Game = new Game();
            Game.Initialize();


            //main loop
            while (true)
            {
                Controller.Tick();
                Game.Tick();
                Renderer.Render();
                System.Threading.Thread.Sleep(1000 / 10); //sleep 1 second/10 = 100ms = fps 10
            }
        }
    }
}
