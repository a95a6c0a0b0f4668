/*
 * Checks the world data. The shipped configuration loads and survives an XML round trip, and the
 * demo level mixes tile kinds and lets the player step off the start. Humans are placed only on
 * houses, and SplitLines wraps an achievement text to fit the right panel.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace TORRATOR.Tests
{
    public class WorldTests
    {
        [Fact]
        public void ShippedConfigurationLoadsAndAWrittenOneReadsBack()
        {
            var configuration = TestGame.LoadConfiguration();
            Assert.Equal(100, configuration.Player.Blood);
            Assert.Equal(5, configuration.Player.Ranks.Count);
            Assert.Equal(11, configuration.NPCs.Count);

            configuration.DemoLevel = false;
            // The changed values show that what is read back comes from the written file, not from
            // defaults.
            configuration.Player.Blood = 42;
            string path = Path.GetTempFileName();
            Serializer.WriteToXmlFile(path, configuration);
            var read = Configuration.ReadFromXmlFile(path);
            File.Delete(path);

            // the file's lists replace the defaults, and are not added to them
            Assert.Equal(configuration.NPCs.Count, read.NPCs.Count);
            Assert.Equal(configuration.Stats.Count, read.Stats.Count);
            Assert.Equal(configuration.Achievements.Count, read.Achievements.Count);
            Assert.False(read.DemoLevel);
            Assert.Equal(42, read.Player.Blood);
            Assert.Equal('V', read.Player.Character);
        }

        [Fact]
        public void DemoLevelHasWalkableAndBlockedTilesAndTheStartCanWalk()
        {
            var game = TestGame.Start();
            // Samples the 100 by 100 tiles from 50,50 to 149,149, around the start at 100,100.
            var tiles = Enumerable.Range(50, 100).SelectMany(x => Enumerable.Range(50, 100).Select(y => game.Level.GetTileType(new Point(x, y)))).ToList();

            Assert.Contains(TileType.Grass, tiles);
            Assert.Contains(TileType.House, tiles);
            Assert.Contains(tiles, t => t != TileType.Grass && t != TileType.House);

            Assert.Equal(new Point(100, 100), game.Player.Position);
            Assert.True(game.IsTileWalkable(new Point(101, 100)) || game.IsTileWalkable(new Point(99, 100))
                || game.IsTileWalkable(new Point(100, 101)) || game.IsTileWalkable(new Point(100, 99)));
        }

        [Fact]
        public void HumansAreOnlyPlacedOnHouses()
        {
            var configuration = TestGame.LoadConfiguration();
            // Leaving only the Human kind and keeping the placed NPCs isolates where Initialize
            // puts humans.
            configuration.NPCs.RemoveAll(c => c.Name != "Human");
            var game = TestGame.Start(configuration, keepNPCs: true);

            Assert.NotEmpty(game.NPCs);
            Assert.All(game.NPCs, n => Assert.Equal(TileType.House, game.Level.GetTileType(n.Position)));
        }

        [Fact]
        public void SplitLinesKeepsEveryWordWithinThePanel()
        {
            TestGame.Start();
            var panel = new RightHUDRenderer(new Rect(110, 3, 40, 57));
            string text = Program.Configuration.Achievements[1].Description;

            // A width of 38 starting at x 2 allows 38 - 2 - 1 = 35 characters per line, the same
            // limit as 40 - 3 - 2 below.
            var lines = panel.SplitLines(text, new Point(2, 31), panel.Area.Width - 2);

            // Rejoining the lines with single spaces must give the text back, so no word is lost
            // or split.
            Assert.Equal(text, string.Join(" ", lines));
            Assert.All(lines, l => Assert.True(l.Length <= panel.Area.Width - 3 - 2, l));
            // More than one line shows that the text was actually wrapped.
            Assert.True(lines.Count > 1);
        }
    }
}
