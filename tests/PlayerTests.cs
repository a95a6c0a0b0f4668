/*
 * Checks Player's actions against the shipped configuration, on a demo game whose NPCs are cleared
 * and then placed next to the player at 100,100. The expected numbers follow from shipped values,
 * such as a move costing 1 blood and a starting Blood of 100.
 */
using Xunit;

namespace TORRATOR.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void MoveCostsBloodAndOccupiedTilesBlock()
        {
            var game = TestGame.Start();
            var player = game.Player;
            Assert.True(game.Level.IsTileWalkable(new Point(101, 100)) && game.Level.IsTileWalkable(new Point(99, 100)));
            // The rat occupies 101,100, so the step right must be refused and cost no blood.
            TestGame.Place("Rat", 1, 0);

            player.Move(1, 0);
            Assert.Equal(new Point(100, 100), player.Position);
            Assert.Equal(100, player.Blood);

            player.Move(-1, 0);
            Assert.Equal(new Point(99, 100), player.Position);
            Assert.Equal(99, player.Blood);
        }

        [Fact]
        public void CreaturesThatAttackOnApproachBiteAfterAStep()
        {
            var game = TestGame.Start();
            TestGame.Place("Dog", -2, 0);
            // After the step to 99,100 both NPCs are one tile away; only the dog bites, for 20.
            TestGame.Place("Cow", -1, -1);

            game.Player.Move(-1, 0);

            Assert.Equal(100 - 1 - 20, game.Player.Blood);
        }

        [Fact]
        public void AttackHurtsGivesXPCountsAndAKillLeavesACorpse()
        {
            var game = TestGame.Start();
            var bear = TestGame.Place("Bear", 1, 0);

            game.Player.Attack();

            // The values 190, 99 and 1 follow from the bear's shipped health, the player's rank-0
            // Strength, the 1-blood cost and the truncated XP factor.
            Assert.Equal(190, bear.Health);
            Assert.Equal(99, game.Player.Blood);
            Assert.Equal(1, game.Player.XP);
            Assert.Equal(1, game.Stats["Attacks"]);
            Assert.Equal(1, game.Stats["BearAttacked"]);

            game.NPCs.Clear();
            var rat = TestGame.Place("Rat", 0, 1);
            game.Player.Attack();
            game.Player.Attack();
            // The rat dies to the first hit, so the second Attack returns early and Attacks only
            // reaches 2.
            Assert.Equal(0, rat.Health);
            Assert.Equal(2, game.Stats["Attacks"]);

            for (int i = 0; i < 100; i++)
                game.Tick();
            // A killed NPC stays where it fell and stops being dynamic over 100 ticks.
            Assert.Equal(new Point(100, 101), rat.Position);
            Assert.False(rat.IsDynamic);
        }

        [Fact]
        public void FeedMovesCappedBloodAndCorpsesMakeSick()
        {
            var game = TestGame.Start();
            var cow = TestGame.Place("Cow", 1, 0);

            for (int i = 0; i < 5; i++)
                game.Player.Feed();

            // Four feeds fill the player to 200 and the fifth finds no room, so CowFed is 4 and XP
            // equals the 100 blood gained.
            Assert.Equal(200, game.Player.Blood);
            Assert.Equal(200, cow.Blood);
            Assert.Equal(100, game.Player.XP);
            Assert.Equal(100, game.Stats["BloodGained"]);
            Assert.Equal(4, game.Stats["CowFed"]);
            Assert.False(game.Player.IsSick());

            cow.Health = 0;
            // Ten steps spend 10 blood, so the full player has room to feed again, this time on a
            // corpse.
            for (int i = 0; i < 5; i++)
            {
                game.Player.Move(-1, 0);
                game.Player.Move(1, 0);
            }
            game.Player.Feed();
            Assert.True(game.Player.IsSick());
            int blood = game.Player.Blood;

            for (int i = 0; i < 20; i++)
                game.Tick();
            Assert.False(game.Player.IsSick());
            // Each tick while sick takes one blood, so the 20 ticks must cover the whole
            // CorpsEffectDuration.
            Assert.Equal(blood - Program.Configuration.Player.CorpsEffectDuration, game.Player.Blood);
        }

        [Fact]
        public void EnoughXPRisesToTheHighestRankReached()
        {
            var configuration = TestGame.LoadConfiguration();
            configuration.Player.Ranks[1].XP = 1;
            configuration.Player.Ranks[2].XP = 1;
            var game = TestGame.Start(configuration);
            TestGame.Place("Bear", 1, 0);

            // With both rank thresholds set to 1, the single XP from one attack lifts the player
            // straight to rank 2.
            game.Player.Attack();

            Assert.Equal(2, game.Player.Rank);
            Assert.Equal(300, game.Player.MaxBlood);
            Assert.Equal(1500, game.Player.xpToLevelUp);
            Assert.Equal(2, game.Stats["PlayerRank"]);
            Assert.Equal(EventType.LeveledUp, game.CurrentEvent);
        }

        [Fact]
        public void PlayUnlocksTheAchievementsInTurnAndScores()
        {
            var game = TestGame.Start();
            TestGame.Place("Pig", 1, 0);

            game.Player.Feed();
            Assert.Equal(Program.Configuration.Achievements[1].Description, game.ActiveAchievement.Description);
            Assert.Equal(EventType.Achievement, game.CurrentEvent);

            game.Player.Attack();
            Assert.Equal(Program.Configuration.Achievements[2].Description, game.ActiveAchievement.Description);
            // 26 / 10 is integer division, which gives 2.
            Assert.Equal(20 + 20 + 26 / 10, game.GetScore());
        }
    }
}
