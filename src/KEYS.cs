/*
 * Two integer constants for key repeat: an initial wait and the repeat interval.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class KEYS
    {
        public const int TIME_TILL_REPEAT = 500;
        public const int REPEAT_DELAY = 100;

        public KEYS() { }
    }
}
