/*
 * Holds a single float conversion constant named for milliseconds to minutes.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class MATH
    {
        public const float MILLIS_TO_MINUTES = 2.778E-4f;
        public MATH() { }
    }
}
