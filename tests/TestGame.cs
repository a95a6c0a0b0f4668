using Xunit;

// The game keeps its state in Program's static fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TORRATOR.Tests
{
    /// <summary>
    /// Starts a game the way Program.Main does, on the demo map with the player at 100,100.
    /// </summary>
    static class TestGame
    {
        public static Configuration LoadConfiguration()
        {
            return Configuration.ReadFromXmlFile("Configuration.xml");
        }

        public static Game Start(Configuration configuration = null, bool keepNPCs = false)
        {
            Program.Configuration = configuration ?? LoadConfiguration();
            if (Program.SoundPlayer == null)
                Program.SoundPlayer = new SoundPlayer();
            Program.Game = new Game();
            Program.Game.Initialize();
            if (!keepNPCs)
                Program.Game.NPCs.Clear();
            return Program.Game;
        }

        /// <summary>
        /// Places an NPC of the named kind at the given offset from the player.
        /// </summary>
        public static NPC Place(string name, int deltaX, int deltaY)
        {
            var position = Program.Game.Player.Position;
            var npc = new NPC(new Point(position.X + deltaX, position.Y + deltaY), Program.Configuration.NPCs.Find(c => c.Name == name));
            Program.Game.NPCs.Add(npc);
            return npc;
        }
    }
}
