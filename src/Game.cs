/*
 * Holds the running game: the level, player, NPCs, a stat dictionary and the active achievement.
 * Initialize must run once after construction and before Tick, because it creates the level,
 * player and NPCs that the other methods use. UpdateStat and SetStat change a stat and check it
 * against the active achievement. A met achievement adds its score, plays a sound, raises an event
 * and makes the next configured one active. Tick ages the current event, counts time and ticks
 * every NPC and then the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORRATOR
{
    class Game
    {
        /// <summary>
        /// Each NPC config appears SpawnWeight times, so a random index pick chooses kinds in
        /// proportion to weight, for example Rat 30 in 78 with the defaults.
        /// </summary>
        List<Configuration.NPCConfig> WeightedNPCConfigs;

        public Player Player { get; private set; }
        public LevelGenerator Level { get; private set; }
        public List<NPC> NPCs { get; private set; }
        public Dictionary<string, int> Stats { get; private set; }

        public Achievement ActiveAchievement { get; private set; }
        private int _AchievementCounter;

        /// <summary>
        /// Duration in seconds
        /// </summary>
        public int Duration { get; private set; }
        private int _Ticks;

        private EventType _CurrentEvent;
        private int _CurrentEventDuration;
        public EventType CurrentEvent {
            get { return _CurrentEvent; }
            // Any event set through this property lasts 2 ticks; UnlockAchievement raises it to 3
            // afterwards.
            set { _CurrentEvent = value; _CurrentEventDuration = 2; }
        }


        Rect _Area = new Rect(50, 50, 100, 100);


        public Game()
        {
            Stats = new Dictionary<string, int>();
            ActiveAchievement = null;
            _AchievementCounter = 0;
            Duration = 0;
            CurrentEvent = EventType.None;
        }

        public void Initialize()
        {
            //generate level
            Level = new LevelGenerator();

            //place player
            if (Program.Configuration.DemoLevel)
            {
                Player = new Player(new Point(100, 100));
            } else
            {
                Player = new Player(GetRandomPlaceOnWalkablePlaces());
            }

            //generate achievement, after the player, since one that is already met adds its score
            GetNextAchievement();


            //place some NPCs weighted
            NPCs = new List<NPC>();
            WeightedNPCConfigs = new List<Configuration.NPCConfig>();

            foreach(Configuration.NPCConfig config in Program.Configuration.NPCs)
            {
                for(int i = 0; i < config.SpawnWeight; i++)
                {
                    WeightedNPCConfigs.Add(config);
                }
            }

            // Forty spawn attempts; a village kind whose house search fails is skipped, so fewer
            // than 40 NPCs can appear.
            for (int i = 0; i < 40; i++)
            {
                var config = WeightedNPCConfigs[Random.Next(WeightedNPCConfigs.Count)];
                if(config.SpawnableLocations == Configuration.LocationType.VillageOnly)
                {
                    //find position in village
                    var p = GetRandomPlaceInVillage();
                    if (p != null)
                        NPCs.Add(new NPC(p, config));
                } else
                {
                    NPCs.Add(new NPC(GetRandomPlaceOnWalkablePlaces(), config));
                }
            }
        }

        /// <summary>
        /// Adds deltaValue to a stat, starting a missing one at deltaValue. Example: BloodGained at
        /// 8 plus 5 gives 13, which meets the first default achievement's target of 10.
        /// </summary>
        public void UpdateStat(string identifier, int deltaValue)
        {
            if(Stats.ContainsKey(identifier))
            {
                Stats[identifier] += deltaValue;
            } else
            {
                Stats.Add(identifier, deltaValue);
            }
            CheckStatsForAchievements(identifier);
        }

        /// <summary>
        /// Only the changed stat is checked, and only against the active achievement; a requirement
        /// once unlocked stays so even if SetStat later lowers the stat.
        /// </summary>
        private void CheckStatsForAchievements(string identifier)
        {
            //if requirement is part of the current achievement, check it
            if (ActiveAchievement != null && !ActiveAchievement.Unlocked && ActiveAchievement.Requirements.ContainsKey(identifier) && Stats[identifier] >= ActiveAchievement.Requirements[identifier].Value)
            {
                ActiveAchievement.UnlockRequirement(identifier);

                //check if all requirements are unlocked for the current achievement
                if (ActiveAchievement.AreAllRequirementsUnlocked())
                {
                    UnlockAchievement(ActiveAchievement);
                }
            }
        }

        /// <summary>
        /// The next achievement is activated before this one's score is added, so a chain of
        /// achievements already met unlocks through nested calls, each adding its own score.
        /// </summary>
        private void UnlockAchievement(Achievement achievement)
        {
            achievement.Unlocked = true;
            Program.SoundPlayer.PlaySuccess();

            CurrentEvent = EventType.Achievement;
            // Replaces the setter's 2 ticks, so this event survives three ticks and is cleared on
            // the fourth.
            _CurrentEventDuration = 3;

            //get next achievement
            GetNextAchievement();

            //add score
            Player.Score += achievement.Score;
        }

        /// <summary>
        /// Overwrites rather than adds; a missing stat is created with the value.
        /// </summary>
        public void SetStat(string identifier, int value)
        {
            if (Stats.ContainsKey(identifier))
            {
                Stats[identifier] = value;
            }
            else
            {
                Stats.Add(identifier, value);
            }
            CheckStatsForAchievements(identifier);
        }

        public int GetScore()
        {
            // Integer division: score 70 with 1234 XP gives 70 + 123 = 193.
            return Player.Score + Player.XP / 10;
        }

        /// <summary>
        /// Activates the next config in list order and pre-unlocks any requirements that current
        /// stats already meet. When the list is exhausted it returns and leaves the last, already
        /// unlocked, achievement active, which CheckStatsForAchievements then ignores.
        /// </summary>
        public void GetNextAchievement()
        {
            List<Configuration.AchievementConfig> achievementConfigs = Program.Configuration.Achievements;
            if (_AchievementCounter < achievementConfigs.Count)
            {
                var config = achievementConfigs[_AchievementCounter];
                // A null requirement list becomes empty, which AreAllRequirementsUnlocked treats
                // as met, so that achievement is unlocked at once.
                ActiveAchievement = new Achievement(config.Description, config.Requirements ?? new List<Configuration.RequirementConfig>(), config.Score);
                _AchievementCounter++;
            }
            else
            {
                //no achievements left
                return;
            }

            //check if any requirements are already full filled by checking stats
            foreach(KeyValuePair<string, Requirement> requirement in ActiveAchievement.Requirements)
            {
                if(Stats.ContainsKey(requirement.Key) && Stats[requirement.Key] >= requirement.Value.Value)
                {
                    ActiveAchievement.UnlockRequirement(requirement.Key);
                }
            }

            if (ActiveAchievement.AreAllRequirementsUnlocked())
            {
                UnlockAchievement(ActiveAchievement);
            }
        }

        public bool IsTileWalkable(Point p)
        {
            //check other NPCs
            if(NPCs.FirstOrDefault(n => n.Position.Equals(p)) != null)
            {
                return false;
            }

            //check player
            if(Player.Position.Equals(p))
            {
                return false;
            }

            return Level.IsTileWalkable(p);
        }

        /// <summary>
        /// Range is inclusive and results keep the order of the NPCs list; the HUD takes the first
        /// as the touching NPC.
        /// </summary>
        public List<NPC> GetNPCsInRange(Point p, int range)
        {
            var list = new List<NPC>();
            foreach(NPC n in NPCs)
            {
                if (n.Position.DistanceTo(p) <= range)
                    list.Add(n);
            }
            return list;
        }

        public void Tick()
        {
            //update current event
            _CurrentEventDuration--;
            // Decremented before the check, so an event set with 2 survives two ticks and is
            // cleared on the third.
            if(_CurrentEventDuration < 0)
            {
                _CurrentEvent = EventType.None;
            }

            //count up time, ten ticks a second
            Duration = ++_Ticks / 10;

            //update all NPCs
            foreach (NPC n in NPCs)
            {
                n.Tick();
            }

            //update player
            Player.Tick();
        }

        /*--------- PLACEMENT ------ */
        private Point GetRandomPlaceOnWalkablePlaces()
        {
            // Uses only the terrain test, not IsTileWalkable above, because for the player it runs
            // before Player and NPCs are set. It retries without limit until a grass tile turns up
            // inside _Area.
            Point p = new Point(_Area.X + Random.Next(_Area.Width), _Area.Y + Random.Next(_Area.Height));
            while (!Level.IsTileWalkable(p))
            {
                //gen new point until on walkable tile
                p = new Point(_Area.X + Random.Next(_Area.Width), _Area.Y + Random.Next(_Area.Height));
            }
            return p;
        }

        private Point GetRandomPlaceInVillage()
        {
            // Only House tiles count, and those are never walkable, so village NPCs stand on tiles
            // that IsTileWalkable reports as blocked.
            Point p = new Point(_Area.X + Random.Next(_Area.Width), _Area.Y + Random.Next(_Area.Height));

            int tries = 20;
            while (Level.GetTileType(p) != TileType.House && tries > 0)
            {
                //gen new point until on house tile
                p = new Point(_Area.X + Random.Next(_Area.Width), _Area.Y + Random.Next(_Area.Height));
                tries--;
            }

            // Gives up after 20 retries, 21 points in all.
            if (Level.GetTileType(p) != TileType.House)
                return null;

            return p;
        }
    }
}
