/*
 * Holds a power-up duration constant and a table of fourteen announcement texts, one per power-up
 * index.
 */
using System;
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class POWER_UP
    {
        public const int DURATION = 5000;

        /// <summary>
        /// Indices 0 to 13 select a text. Reading any other index throws IndexOutOfRangeException,
        /// and the static array can be overwritten by any caller.
        /// </summary>
        public static string[] MESSAGE = {
            "PowerBall Activated",
            "InertiaBall Activated",
            "MultiBall Activated",
            "Pad Enlarged",
            "Lasers Activated",
            "Black Hole, ball lost",
            "Time Slow",
            "Double Time",
            "Trajectory Display Activated",
            "1up",
            "Energy Boost",
            "Force Field Activated",
            "Sticky Pad Activated",
            "Magnet Pad Activated"};


        public POWER_UP() { }
    }
}
