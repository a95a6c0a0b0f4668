/*
 * Base data for anything placed on the map: name, character and color are public, while position
 * and the dynamic flag can be changed only by derived classes.
 */
using System;

namespace TORRATOR
{
    public class IObject
    {
        public Point Position { get; protected set; }
        public bool IsDynamic { get; protected set; }

        public string Name { get; set; }
        public char Character { get; set; }
        public ConsoleColor Color { get; set; }

        public IObject(string name, char character, ConsoleColor color, Point position, bool isDynamic)
        {
            Position = position;
            IsDynamic = isDynamic;

            Name = name;
            Character = character;
            Color = color;
        }
    }
}
