/*
 * Text labels for the in-game menu, held in a static, mutable array.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class IGMENU
    {
        public static string[] ITEMS = { "resume", "end game" };
    }
}
