/*
 * Three integer caps named for particles (200), messages (5) and power-ups (50).
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class SETTINGS
    {

        public const int MAX_PARTICLES = 200;
        public const int MAX_MESSAGES = 5;
        public const int MAX_POWER_UPS = 50;

        public SETTINGS() { }
    }
}
