/*
 * Kinds of event stored in Game.CurrentEvent; None is the zero value.
 */
namespace TORRATOR
{
    public enum EventType
    {
        None, Achievement, LeveledUp
    }
}
