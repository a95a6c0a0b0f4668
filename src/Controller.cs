using System;

namespace TORRATOR
{
    /// <summary>
    /// Reads the waiting keys: W/A/S/D or the arrows move, E attacks, F feeds. No key acts once
    /// the player has no blood left.
    /// </summary>
    class Controller
    {
        public void Tick()
        {
            while (Console.KeyAvailable)
            {
                ConsoleKey key = Console.ReadKey(true).Key;
                Player player = Program.Game.Player;
                if (player.Blood <= 0)
                    continue;

                switch (key)
                {
                    case ConsoleKey.W: case ConsoleKey.UpArrow: player.Move(0, -1); break;
                    case ConsoleKey.S: case ConsoleKey.DownArrow: player.Move(0, 1); break;
                    case ConsoleKey.A: case ConsoleKey.LeftArrow: player.Move(-1, 0); break;
                    case ConsoleKey.D: case ConsoleKey.RightArrow: player.Move(1, 0); break;
                    case ConsoleKey.E: player.Attack(); break;
                    case ConsoleKey.F: player.Feed(); break;
                }
            }
        }
    }
}
