/*
 * Per-type stat tables for dinos and humans, indexed by unit type: attack, life, speed and
 * terrain. Lengths differ. DINO_ATTACK, both life tables and both terrain tables have 18 entries,
 * while HUMAN_ATTACK and both speed tables have 8. An index valid in one table can therefore be
 * out of range in another.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class STATS
    {
        public static int[] DINO_ATTACK = { 5, 5, 7, 5, 8, 7, 10, 6, 8, 8, 8, 10, 8, 8, 10, 25, 10, 30 };
        public static int[] DINO_LIFE = { 30, 40, 40, 45, 35, 40, 50, 55, 65, 40, 45, 100, 35, 35, 40, 100, 50, 120 };
        /// <summary>
        /// Every dino speed is negative and every human speed is positive, so the two sides carry
        /// opposite signs.
        /// </summary>
        public static float[] DINO_SPEED = { -.5f, -.5f, -.6f, -.3f, -2.5f, -1.6f, -1f, -.6f };

        public static int[] HUMAN_ATTACK = { 5, 7, 5, 7, 7, 8, 10, 6 };
        public static int[] HUMAN_LIFE = { 30, 40, 40, 30, 30, 40, 50, 30, 35, 50, 100, 100, 70, 55, 100, 75, 65, 10 };
        public static float[] HUMAN_SPEED = { .5f, .6f, .8000001f, 1.0f, 3.599999f, 2f, .6f, 1.5f };
        public const int PLAYER_LIFE = 150;

        /// <summary>
        /// UNIT_TERRAIN and DINO_TERRAIN match at every index except 9, 10 and 16, where
        /// DINO_TERRAIN has BOTH.
        /// </summary>
        public static LANE_TYPE[] UNIT_TERRAIN = { LANE_TYPE.NONE,LANE_TYPE.NONE, LANE_TYPE.NONE, LANE_TYPE.NONE, LANE_TYPE.NONE, LANE_TYPE.BOTH,
                            LANE_TYPE.NONE, LANE_TYPE.WATER, LANE_TYPE.NONE, LANE_TYPE.WATER,LANE_TYPE.NONE,LANE_TYPE.NONE,
                            LANE_TYPE.WATER,LANE_TYPE.NONE, LANE_TYPE.NONE,LANE_TYPE.NONE, LANE_TYPE.NONE, LANE_TYPE.NONE};

        public static LANE_TYPE[] DINO_TERRAIN = { LANE_TYPE.NONE,LANE_TYPE.NONE, LANE_TYPE.NONE, LANE_TYPE.NONE, LANE_TYPE.NONE, LANE_TYPE.BOTH,
                            LANE_TYPE.NONE, LANE_TYPE.WATER, LANE_TYPE.NONE, LANE_TYPE.BOTH,LANE_TYPE.BOTH,LANE_TYPE.NONE, 
                            LANE_TYPE.WATER,LANE_TYPE.NONE, LANE_TYPE.NONE,LANE_TYPE.NONE, LANE_TYPE.BOTH, LANE_TYPE.NONE };

        /// <summary>
        /// Equals PLAYER_LIFE; both are 150.
        /// </summary>
        public const int DINO_STARTING_LIVES = 150;

       public const int MIN_COMBO = 3;
    }
}
