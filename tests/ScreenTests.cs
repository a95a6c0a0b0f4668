/*
 * Renders frames into captured text and checks what they show, and checks that feeding plays its
 * sound. RenderFrame swaps Console.Out for a StringWriter and puts the old writer back in finally,
 * so a Render that throws still leaves console output working. Only written text is captured, so
 * runs drawn at separate cursor positions appear joined.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace TORRATOR.Tests
{
    public class ScreenTests
    {
        static string RenderFrame()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Program.Renderer.Render();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void AFrameShowsTheBarsTheMapAndTheFirstAchievement()
        {
            TestGame.Start();
            TestGame.Place("Bear", 3, 0);
            Program.Renderer = new Renderer();

            string frame = RenderFrame();

            Assert.Contains("Vladling", frame);
            Assert.Contains("Blood: [=========================     ", frame);
            // The runs around the player come out back to back, so the grass on either side of V
            // reads as one string.
            Assert.Contains("..V..", frame);
            Assert.Contains("..B", frame);
            Assert.Contains("Bear", frame);
            Assert.Contains("You need some blood", frame);
        }

        [Fact]
        public void GameOverShowsTimeAndScoreOnceWhenTheBloodIsGone()
        {
            var game = TestGame.Start();
            Program.Renderer = new Renderer();
            for (int i = 0; i < 1259; i++)
                game.Tick();
            TestGame.Place("Bear", -2, 0);
            RenderFrame();

            game.Player.Move(-1, 0);
            // The step brings the bear within range 1, and its bite must empty the blood so that
            // this frame is the game-over screen.
            string frame = RenderFrame();

            Assert.Contains("G A M E   O V E R", frame);
            Assert.Contains("2 minutes and 5 seconds", frame);
            Assert.Contains("With a score of", frame);
            Assert.DoesNotContain("Vladling", frame);
            // Once the game is over, Render returns without writing anything.
            Assert.Equal("", RenderFrame());
        }

        [Fact]
        public void FeedingPlaysTheFeedSound()
        {
            TestGame.Start();
            TestGame.Place("Cow", 1, 0);
            File.Delete("mci.log");

            Program.Game.Player.Feed();

            // the sound is opened under an alias, played under it to its end, and closed
            string played = "open \"Resource/Feed.mp3\" alias (\\S+)\n(.*\n)*play \\1 wait\n(.*\n)*close \\1\n";
            // Polls for up to 50 times 100 ms, since the log may be written after Feed returns;
            // the old log was deleted first, so only this play can match.
            for (int i = 0; i < 50 && !(File.Exists("mci.log") && Regex.IsMatch(File.ReadAllText("mci.log"), played)); i++)
                Thread.Sleep(100);
            Assert.Matches(played, File.ReadAllText("mci.log"));
        }
    }
}
