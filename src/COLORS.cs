/*
 * Fixed color palettes, each paired with a break-point table, held as parallel static arrays.
 * COLORLIST serves human actors and DINO_COLORLIST serves dino actors. Each list has 18 colors,
 * and each is matched by index to an 18-entry break-point array. Three integer codes sit beside
 * them, and their values lie above the 0 to 17 index range the arrays share.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion
namespace QuabeNix
{
    /// <summary>
    /// Every member is public static and none of the arrays is readonly, so any code that assigns
    /// to an element changes it for every later reader.
    /// </summary>
    static class COLORS
    {
        /// <summary>
        /// Values 25 to 27 lie past index 17, the last entry of both color lists, so these codes
        /// cannot be used directly as palette indexes.
        /// </summary>
        public const int MULTI = 25;
        public const int FLASH = 26;
        public const int BOMB = 27;

        //note: used for human actors
        public static Color[] COLORLIST = {new Color(255,0,0),
                                           new Color(0,255,0),
                                           new Color(0,0,255),
                                           new Color(248,252,0),
                                           new Color(255,0,255),
                                           new Color(255,153,0),
                                           new Color(0,255,255),
                                                      
                                           new Color(120,0,58),
                                           new Color(135,73,0),
                                           new Color(77,0,0),
                                           new Color(11,71,2),
                                           new Color(0,19,69),
                                           new Color(199,167,108),
                                           new Color(0,119,168),
                                           new Color(237,99,0),
                                           new Color(68,69,107),
                                           new Color(155,163,67),
                                           new Color(128,0,128)                                                     
                                          };

        //note: color list used by dino actors
        public static Color[] DINO_COLORLIST = {new Color(0,190,219),
                                                new Color(232,0,166),
                                                new Color(248,255,3),
                                                new Color(163,98,0),
                                                new Color(255,0,0),
                                                new Color(255,158,38),
                                                new Color(113,143,0),
                                           
                                                new Color(98,0,122),
                                                new Color(0,14,135),
                                                new Color(110,86,163),
                                                new Color(168,0,0),
                                                new Color(64,23,0),
                                                new Color(211,216,235),
                                                new Color(0,77,168),
                                                new Color(250,201,255),
                                                new Color(0,130,130),
                                                new Color(0,8,255),
                                                new Color(0,71,0)};

        //note: the color index at which the color sequence will endl
        public static int[] DINO_COLOR_BREAK_POINT = {2,3,3,3,3,2,3,3,3,3,4,4,4,4,4,4,4,5};
        /// <summary>
        /// This is the human counterpart of DINO_COLOR_BREAK_POINT, with 18 entries (one per
        /// COLORLIST color) and values from 2 to 5. The two tables share their first and last
        /// values but differ at several positions: index 4 is 2 here and 3 for dinos, and index 6
        /// is 4 here and 3 for dinos.
        /// </summary>
        public static int[] COLOR_BREAK_POINT = {2,3,3,3,2,2,4,2,3,3,4,4,2,4,4,4,4,5};



    }
}
