/*
 * Two integer position offsets for the rock: X 0 and Y 30.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    // position offsets
    internal class PTERADON
    {
        public const int ROCK_OFFSET_X = 0;
        public const int ROCK_OFFSET_Y = 30;

        public PTERADON() { }
    }
}
