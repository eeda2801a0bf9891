/*
 * Three main menu labels in a static array; index 0 is the first entry.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class MAIN_MENU
    {
        public static string[] ITEMS = {"NEW GAME", "HIGHSCORES", "QUIT" };
    }
}
