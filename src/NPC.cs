/*
 * Builds a creature from its config entry, then each Tick either freezes a corpse or, about one
 * tick in ten, steps it to a random walkable neighbouring tile.
 */
namespace TORRATOR
{
    /// <summary>
    /// A creature on the map. At Health 0 it is a corpse that stays where it fell.
    /// </summary>
    public class NPC : IObject
    {
        public int Blood { get; set; }
        public int Strength { get; private set; }
        public int Health { get; set; }
        public bool AttacksOnApproach { get; private set; }
        public bool Poisonous { get; private set; }
        public int PoisonEffectDuration { get; private set; }

        public NPC(Point position, Configuration.NPCConfig config) : base(config.Name, config.Character, config.Color, position, true)
        {
            Blood = config.Blood;
            Strength = config.Strength;
            Health = config.Health;
            AttacksOnApproach = config.AttacksOnApproach;
            Poisonous = config.Poisonous;
            PoisonEffectDuration = config.PoisonEffectDuration;
        }

        public void Tick()
        {
            if (Health <= 0)
            {
                // Returning first keeps a corpse from ever wandering again.
                IsDynamic = false;
                return;
            }

            //wander about one tick in ten
            if (Random.Next(10) != 0)
                return;

            // Each Random.Next(3) - 1 gives -1, 0 or 1, so from 100,100 draws of 2 and 0 give
            // 101,99; both 1 keep it in place.
            var p = new Point(Position.X + Random.Next(3) - 1, Position.Y + Random.Next(3) - 1);
            if (Program.Game.IsTileWalkable(p))
                Position = p;
        }
    }
}
