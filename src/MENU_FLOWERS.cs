/*
 * Stores three fixed sets of screen coordinates for menu flowers as a jagged array, with 14, 10
 * and 11 points in each set. Callers pick a set by outer index 0 to 2 and then must use that set's
 * own Length, because the sets differ in size. X values range from 97 to 604 and Y values from 135
 * to 321.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class MENU_FLOWERS
    {
        /// <summary>
        /// The size 3 fixes only the outer array; each inner array takes its length from its
        /// initializer. The field is not readonly, so any code can replace a whole set.
        /// </summary>
        public static Vector2[][] POSITIONS = new Vector2[3][]
        {
            new Vector2[]{
                new Vector2(97,262),
                new Vector2(128,305),
                new Vector2(169,235),
                new Vector2(250,306),
                new Vector2(276,303),
                new Vector2(290,271),
                new Vector2(301,233),
                new Vector2(340,309),
                new Vector2(401,315),
                new Vector2(457,317),
                new Vector2(515,316),
                new Vector2(562,135),
                new Vector2(596,196),
                new Vector2(597,246)
            },
            new Vector2[]{
                new Vector2(111,263),
                new Vector2(125,305),
                new Vector2(256,309),
                new Vector2(309,284),
                new Vector2(309,226),
                new Vector2(379,321),
                new Vector2(419,320),
                new Vector2(597,255),
                new Vector2(603,214),
                new Vector2(574,139)
            },
            new Vector2[]{
                new Vector2(136,264),
                new Vector2(120,306),
                new Vector2(186,245),
                new Vector2(270,309),
                new Vector2(316,287),
                new Vector2(349,312),
                new Vector2(341,318),
                new Vector2(467,321),
                new Vector2(588,264),
                new Vector2(604,193),
                new Vector2(591,149)
            }
        };
    }
}
