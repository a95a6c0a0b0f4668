/*
 * Holds the vampire's stats and applies its actions. Moving, attacking and feeding each spend or
 * move blood, and attacks and feeds grant XP. GainXP raises the rank, whose config entry sets
 * MaxBlood, Strength and MaxBloodFeed. Feeding on a corpse or on a poisonous NPC sets a sickness
 * countdown, and Tick drains one blood per call while it lasts. Actions report to the Game's stats
 * and queue sounds.
 */
using System;

namespace TORRATOR
{
    /// <summary>
    /// The vampire: moves, attacks and feeds on the NPC it touches, and rises in rank with XP.
    /// </summary>
    public class Player : IObject
    {
        Configuration.PlayerConfig _Config;
        /// <summary>
        /// Remaining sick ticks; sickness from several sources keeps the longest duration rather
        /// than adding them up.
        /// </summary>
        int _SickDuration;

        public int Blood { get; private set; }
        public int MaxBlood { get; private set; }
        public int MaxBloodFeed { get; private set; }
        public int Strength { get; private set; }
        public int XP { get; private set; }
        /// <summary>
        /// XP of the next rank, -1 at the last rank.
        /// </summary>
        public int xpToLevelUp { get; private set; }
        public int Rank { get; private set; }
        public int Score { get; set; }

        public Player(Point position) : base("Vladling", Program.Configuration.Player.Character, Program.Configuration.Player.Color, position, true)
        {
            _Config = Program.Configuration.Player;
            Blood = _Config.Blood;
            SetRank(0);
        }

        private void SetRank(int rank)
        {
            Rank = rank;
            MaxBlood = _Config.Ranks[rank].MaxBlood;
            Strength = _Config.Ranks[rank].Strength;
            MaxBloodFeed = _Config.Ranks[rank].MaxBloodFeed;
            // Set to -1 when no higher rank exists, which GainXP reads as no further rank-ups.
            xpToLevelUp = rank + 1 < _Config.Ranks.Count ? _Config.Ranks[rank + 1].XP : -1;
        }

        private void GainXP(int xp)
        {
            XP += xp;
            if (xpToLevelUp == -1 || XP < xpToLevelUp)
                return;

            int rank = Rank;
            // Climbs past every rank whose XP has been reached, so a large gain can skip ranks in
            // one call.
            while (rank + 1 < _Config.Ranks.Count && XP >= _Config.Ranks[rank + 1].XP)
                rank++;
            SetRank(rank);

            Program.Game.CurrentEvent = EventType.LeveledUp;
            Program.Game.SetStat("PlayerRank", Rank);
        }

        public void Move(int deltaX, int deltaY)
        {
            var p = new Point(Position.X + deltaX, Position.Y + deltaY);
            // A blocked move returns before any blood is spent.
            if (!Program.Game.IsTileWalkable(p))
                return;

            Position = p;
            Blood -= _Config.MovementBloodCost;

            foreach (NPC n in Program.Game.GetNPCsInRange(Position, 1))
            {
                // After the step, each living NPC within range 1 that attacks on approach takes
                // its Strength from the player's blood.
                if (n.Health > 0 && n.AttacksOnApproach)
                    Blood -= n.Strength;
            }
        }

        /// <summary>
        /// The NPC shown under "Interact with": the first one within range 1.
        /// </summary>
        private NPC GetTouchingNPC()
        {
            var npcs = Program.Game.GetNPCsInRange(Position, 1);
            return npcs.Count > 0 ? npcs[0] : null;
        }

        public void Attack()
        {
            var npc = GetTouchingNPC();
            if (npc == null || npc.Health <= 0)
                return;

            Blood -= _Config.MovementBloodCost;
            // Damage is capped at the NPC's Health, so XP counts only the health actually removed;
            // the int cast truncates, so 10 damage at a factor of 0.1 gives 1 XP.
            int damage = Math.Min(Strength, npc.Health);
            npc.Health -= damage;
            GainXP((int)(damage * _Config.XPGainFromAttackFactor));

            Program.Game.UpdateStat("Attacks", 1);
            Program.Game.UpdateStat(npc.Name + "Attacked", 1);
            Program.SoundPlayer.Enqueue(SoundType.ATTACK);
        }

        public void Feed()
        {
            var npc = GetTouchingNPC();
            if (npc == null)
                return;

            // Takes the least of the NPC's blood, the per-feed cap and the room left: Blood 190,
            // MaxBlood 200, a cap of 25 and 300 blood in the NPC give 10.
            int amount = Math.Min(npc.Blood, Math.Min(MaxBloodFeed, MaxBlood - Blood));
            if (amount <= 0)
                return;

            npc.Blood -= amount;
            Blood += amount;

            //cold or poisoned blood makes sick
            if (npc.Health <= 0)
                _SickDuration = Math.Max(_SickDuration, _Config.CorpsEffectDuration);
            if (npc.Poisonous)
                _SickDuration = Math.Max(_SickDuration, npc.PoisonEffectDuration);

            GainXP(amount);

            Program.Game.UpdateStat("BloodGained", amount);
            Program.Game.UpdateStat(npc.Name + "Fed", 1);
            Program.SoundPlayer.Enqueue(SoundType.FEED);
        }

        public bool IsSick()
        {
            return _SickDuration > 0;
        }

        /// <summary>
        /// Each sick tick costs 1 blood.
        /// </summary>
        public void Tick()
        {
            if (IsSick())
            {
                _SickDuration--;
                Blood--;
            }
        }
    }
}
