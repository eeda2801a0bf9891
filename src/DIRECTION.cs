/*
 * Names nine integer direction codes: the four sides as 0 to 3, center as 4, and the four corners
 * as 5 to 8.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class DIRECTION
    {
        public const int UP = 0;
        public const int RIGHT = 1;
        public const int DOWN = 2;
        public const int LEFT = 3;
        public const int CENTER = 4;
        public const int TOP_LEFT = 5;
        public const int BOTTOM_LEFT = 6;
        public const int BOTTOM_RIGHT = 7;
        public const int TOP_RIGHT = 8;
    }
}
