/*
 * Describes every tunable setting of the game as plain XML-serializable classes: window size, demo
 * mode, the player and its ranks, the NPC kinds, the stat identifiers with display names and the
 * ordered achievements. The constructor fills built-in defaults. ReadFromXmlFile deserializes
 * Configuration.xml on top of them, keeps only what the file supplies for each list, and then adds
 * the two stat entries every NPC needs. Program stores the result in a static field that Game,
 * LevelGenerator and the HUD read.
 */
using System;
using System.Collections.Generic;

namespace TORRATOR
{
    public class Configuration
    {
        /// <summary>
        /// VillageOnly kinds are placed by Game's house-tile search and may not spawn if none is
        /// found; Walkable kinds go on any grass tile.
        /// </summary>
        public enum LocationType
        {
            VillageOnly, Walkable
        }

        public class RequirementConfig
        {
            /// <summary>
            /// Must equal the key Game.Stats uses and a StatConfig identifier, since the HUD looks
            /// the display name up by this string.
            /// </summary>
            public string StatIdentifier { get; set; }
            /// <summary>
            /// Threshold the stat must reach or exceed; Game compares with &gt;=.
            /// </summary>
            public int Value { get; set; }
        }

        public class AchievementConfig
        {
            public string Description { get; set; }
            /// <summary>
            /// Game treats a null list as empty, which makes the achievement count as met as soon
            /// as it becomes active.
            /// </summary>
            public List<RequirementConfig> Requirements { get; set; }
            /// <summary>
            /// Added to the player's score when the achievement is unlocked.
            /// </summary>
            public int Score { get; set; }
        }

        public class StatConfig
        {
            /// <summary>
            /// Stat key; it must be unique across the list, since the HUD adds each one to a
            /// dictionary.
            /// </summary>
            public string Identifier { get; set; }
            /// <summary>
            /// Text shown next to the requirement in the HUD.
            /// </summary>
            public string Name { get; set; }
        }

        public class RankConfig
        {
            public int XP { get; set; }
            public int Strength { get; set; }
            public int MaxBlood { get; set; }
            public int MaxBloodFeed { get; set; }
        }

        public class PlayerConfig
        {
            public char Character { get; set; }
            public ConsoleColor Color { get; set; }
            public int Blood { get; set; }
            public int MovementBloodCost { get; set; }
            public float XPGainFromAttackFactor { get; set; }
            public List<RankConfig> Ranks { get; set; }
            public int CorpsEffectDuration { get; set; }
        }

        public class NPCConfig
        {
            public string Name { get; set; }
            public char Character { get; set; }
            public ConsoleColor Color { get; set; }
            public LocationType SpawnableLocations { get; set; }
            /// <summary>
            /// Number of copies Game puts in its weighted spawn list; 0 means the kind never
            /// spawns.
            /// </summary>
            public int SpawnWeight { get; set; }
            public int Blood { get; set; }
            public int Strength { get; set; }
            public int Health { get; set; }
            public bool AttacksOnApproach { get; set; }
            public bool Poisonous { get; set; }
            public int PoisonEffectDuration { get; set; }
        }

        /// <summary>
        /// Passed together with the height to Console.SetWindowSize at start-up.
        /// </summary>
        public int DefaultWindowWidth { get; set; }
        public int DefaultWindowHeight { get; set; }

        /// <summary>
        /// When true the level seed is fixed at 1 and the player starts at (100, 100); otherwise
        /// the seed comes from the clock and the start is a random grass tile.
        /// </summary>
        public bool DemoLevel { get; set; }

        public PlayerConfig Player { get; set; }
        public List<NPCConfig> NPCs { get; set; }

        public List<StatConfig> Stats { get; set; }
        public List<AchievementConfig> Achievements { get; set; }

        /// <summary>
        /// These defaults are what XmlSerializer starts from before applying values in
        /// Configuration.xml. It adds a list's entries from the file after these, so
        /// ReadFromXmlFile drops the defaults of each list that the file gives.
        /// </summary>
        public Configuration()
        {
            DefaultWindowWidth = 150;
            DefaultWindowHeight = 60;

            DemoLevel = true;

            //player config
            var ranks = new List<RankConfig>();
            // Thresholds rise in order, 0 to 2000 in steps of 500, and strength, maximum blood and
            // maximum feed grow with them.
            ranks.Add(new RankConfig { XP = 0,      MaxBlood = 200, Strength = 10,  MaxBloodFeed = 25 });
            ranks.Add(new RankConfig { XP = 500,    MaxBlood = 250, Strength = 15,  MaxBloodFeed = 50 });
            ranks.Add(new RankConfig { XP = 1000,   MaxBlood = 300, Strength = 20,  MaxBloodFeed = 75 });
            ranks.Add(new RankConfig { XP = 1500,   MaxBlood = 400, Strength = 25,  MaxBloodFeed = 100 });
            ranks.Add(new RankConfig { XP = 2000,   MaxBlood = 500, Strength = 50,  MaxBloodFeed = 125 });

            Player = new PlayerConfig
            {
                Ranks = ranks,
                Color = ConsoleColor.Red,
                Character = 'V',
                MovementBloodCost = 1,
                XPGainFromAttackFactor = 0.1f,
                CorpsEffectDuration = 10
            };

            //npc config
            NPCs = new List<NPCConfig>();

            //special npcs
            NPCs.Add(new NPCConfig { Name = "Human", Color = ConsoleColor.Cyan, Character = 'H', SpawnableLocations = LocationType.VillageOnly, SpawnWeight = 10, AttacksOnApproach = true, Blood = 100, Strength = 70, Health = 100, Poisonous = false, PoisonEffectDuration = 0 });

            //hostile npcs
            NPCs.Add(new NPCConfig { Name = "Rat", Color = ConsoleColor.DarkGray, Character = 'r', SpawnableLocations = LocationType.Walkable, SpawnWeight = 30, AttacksOnApproach = false, Blood = 10, Strength = 0, Health = 10, Poisonous = false, PoisonEffectDuration = 0 });
            // The only poisonous kind; PoisonEffectDuration is 0 for every other default entry.
            NPCs.Add(new NPCConfig { Name = "Snake", Color = ConsoleColor.Green, Character = 'S', SpawnableLocations = LocationType.Walkable, SpawnWeight = 2, AttacksOnApproach = true, Blood = 5, Strength = 5, Health = 50, Poisonous = true, PoisonEffectDuration = 5 });
            // Weight 1 of 78 in total, the rarest default kind; Rat at 30 is the most common.
            NPCs.Add(new NPCConfig { Name = "Bear", Color = ConsoleColor.Gray, Character = 'B', SpawnableLocations = LocationType.Walkable, SpawnWeight = 1, AttacksOnApproach = true, Blood = 200, Strength = 100, Health = 200, Poisonous = false, PoisonEffectDuration = 0 });

            //neutral npcs
            NPCs.Add(new NPCConfig { Name = "Cow", Color = ConsoleColor.White, Character = 'C', SpawnableLocations = LocationType.Walkable, AttacksOnApproach = false, SpawnWeight = 5, Blood = 300, Strength = 9, Health = 200, Poisonous = false, PoisonEffectDuration = 0 });
            NPCs.Add(new NPCConfig { Name = "Pig", Color = ConsoleColor.Magenta, Character = 'P', SpawnableLocations = LocationType.Walkable, AttacksOnApproach = false, SpawnWeight = 4, Blood = 150, Strength = 8, Health = 50, Poisonous = false, PoisonEffectDuration = 0 });
            NPCs.Add(new NPCConfig { Name = "Dog", Color = ConsoleColor.Yellow, Character = 'D', SpawnableLocations = LocationType.Walkable, AttacksOnApproach = true, SpawnWeight = 8, Blood = 75, Strength = 20, Health = 40, Poisonous = false, PoisonEffectDuration = 0 });
            NPCs.Add(new NPCConfig { Name = "Fox", Color = ConsoleColor.DarkYellow, Character = 'F', SpawnableLocations = LocationType.Walkable, AttacksOnApproach = false, SpawnWeight = 4, Blood = 20, Strength = 30, Health = 30, Poisonous = false, PoisonEffectDuration = 0 });
            NPCs.Add(new NPCConfig { Name = "Wolf", Color = ConsoleColor.White, Character = 'W', SpawnableLocations = LocationType.Walkable, AttacksOnApproach = true, SpawnWeight = 3, Blood = 50, Strength = 50, Health = 40, Poisonous = false, PoisonEffectDuration = 0 });
            NPCs.Add(new NPCConfig { Name = "Chicken", Color = ConsoleColor.Yellow, Character = 'c', SpawnableLocations = LocationType.Walkable, AttacksOnApproach = false, SpawnWeight = 6, Blood = 10, Strength = 1, Health = 10, Poisonous = false, PoisonEffectDuration = 0 });
            NPCs.Add(new NPCConfig { Name = "Bunny", Color = ConsoleColor.White, Character = 'b', SpawnableLocations = LocationType.Walkable, AttacksOnApproach = false, SpawnWeight = 5, Blood = 30, Strength = 1, Health = 10, Poisonous = false, PoisonEffectDuration = 0 });

            //Stat configuration
            Stats = new List<StatConfig>();
            // These three identifiers are fixed strings that the default achievements below refer
            // to.
            Stats.Add(new StatConfig { Identifier = "PlayerRank", Name = "Rank" });
            Stats.Add(new StatConfig { Identifier = "BloodGained", Name = "Blood gained" });
            Stats.Add(new StatConfig { Identifier = "Attacks", Name = "Attacks" });

            // Every NPC gets two stat identifiers built from its name, for example "RatAttacked"
            // and "RatFed"; ReadFromXmlFile adds them for the NPCs from the file. Achievement
            // requirements must use exactly these strings, and the HUD looks up their display
            // names here. Two NPCs with the same name would add a duplicate key and make the HUD
            // constructor throw.
            foreach(NPCConfig config in NPCs)
            {
                Stats.Add(new StatConfig { Identifier = config.Name + "Attacked", Name = "Attacked " + config.Name });
                Stats.Add(new StatConfig { Identifier = config.Name + "Fed", Name = "Fed from " + config.Name });
            }

            //Achievement configuration
            Achievements = new List<AchievementConfig>();

            //hint
            var reqs1 = new List<RequirementConfig>();
            // Achievements are activated strictly in list order, so this one is active first; it
            // is met once BloodGained reaches 10.
            reqs1.Add(new RequirementConfig { StatIdentifier = "BloodGained", Value = 10 });
            Achievements.Add(new AchievementConfig { Description = "You need some blood to move and attack. Go feed by pressing F near a creature.", Requirements = reqs1, Score = 20 });

            var reqs12 = new List<RequirementConfig>();
            reqs12.Add(new RequirementConfig { StatIdentifier = "Attacks", Value = 1 });
            Achievements.Add(new AchievementConfig { Description = "You can also attack by pressing E near a creature. Go attack one. Just don't feed of a corpse, you need warm blood.", Requirements = reqs12, Score = 20 });

            //level up
            var reqs2 = new List<RequirementConfig>();
            reqs2.Add(new RequirementConfig { StatIdentifier = "PlayerRank", Value = 1 });
            Achievements.Add(new AchievementConfig { Description = "Let's start by leveling up at least once. You can gain xp by attaking and feeding.", Requirements = reqs2, Score = 30 });

            //pest killer
            var reqs3 = new List<RequirementConfig>();
            // Relies on the Rat NPC above, whose generated identifier is RatAttacked.
            reqs3.Add(new RequirementConfig { StatIdentifier = "RatAttacked", Value = 3 });
            Achievements.Add(new AchievementConfig { Description = "Too many pests, kill at least 3 rats.", Requirements = reqs3, Score = 50 });

            //blood lust
            var reqs4 = new List<RequirementConfig>();
            reqs4.Add(new RequirementConfig { StatIdentifier = "BloodGained", Value = 1000 });
            Achievements.Add(new AchievementConfig { Description = "Blood lust!", Requirements = reqs4, Score = 1000 });
        }

        /// <summary>
        /// XmlSerializer first runs the constructor above. For each list the default entries are
        /// then dropped only when the file added some; if the file gives none, the count equals the
        /// default count and the defaults stay. Example: 11 default NPCs plus 4 from the file make
        /// 15, so the first 11 are removed.
        /// </summary>
        public static Configuration ReadFromXmlFile(string filePath)
        {
            // A fresh default instance tells how many leading entries are defaults, so the counts
            // stay right if the constructor's lists change.
            var defaults = new Configuration();
            var configuration = Serializer.ReadFromXmlFile<Configuration>(filePath);
            if (configuration.NPCs.Count > defaults.NPCs.Count)
                configuration.NPCs.RemoveRange(0, defaults.NPCs.Count);
            if (configuration.Stats.Count > defaults.Stats.Count)
                configuration.Stats.RemoveRange(0, defaults.Stats.Count);
            if (configuration.Achievements.Count > defaults.Achievements.Count)
                configuration.Achievements.RemoveRange(0, defaults.Achievements.Count);

            // Stats trimmed to the file's entries may lack the generated ones, so each NPC,
            // default or from the file, gets its Attacked and Fed identifiers back. Only the
            // Attacked one is checked, so a file that lists RatAttacked but not RatFed does not
            // get RatFed added.
            foreach (NPCConfig config in configuration.NPCs)
            {
                if (!configuration.Stats.Exists(s => s.Identifier == config.Name + "Attacked"))
                {
                    configuration.Stats.Add(new StatConfig { Identifier = config.Name + "Attacked", Name = "Attacked " + config.Name });
                    configuration.Stats.Add(new StatConfig { Identifier = config.Name + "Fed", Name = "Fed from " + config.Name });
                }
            }
            return configuration;
        }
    }
}
