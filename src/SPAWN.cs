/*
 * A single spawn delay constant of 6000 and an empty constructor.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class SPAWN
    {
        public const int DELAY = 6000;

        public SPAWN(){}
    }

}
