/*
 * Provides screen-shake state for two boards: P2Board yields only a jitter offset, while Board
 * yields the board's fixed BOARD.POSX/POSY position plus the same kind of jitter. Each keeps its
 * own countdown and strength; startShake arms it, update subtracts elapsed time each frame, and
 * shaking lasts while the countdown stays above zero.
 */
using Microsoft.Xna.Framework;
using QuabeNix;

namespace QuabeNix
{
    public static class P2Board
    {
        private static int timer=0;
        private static int strength=0;


        public static void startShake(int dur, int str)
        {
            timer= dur;
            strength = str;
        }

        public static void stopShake()
        {
            timer = 0;
        }

        public static Vector2 getBoardOffset()
        {
            if (timer > 0)
            {
                // Each axis takes a NextRandom(strength) value minus half the strength; for
                // strength 10 that is the random value minus 5.
                return new Vector2(Game1.NextRandom(strength) - strength/2, Game1.NextRandom(strength) - strength / 2);
            }
            else
                return Vector2.Zero;
        }

        public static void update(int time)
        {
            timer -= time;
        }
        
    }

    public static class Board
    {
        private static int timer=0;
        private static int strength=0;


        public static void startShake(int dur, int str)
        {
            timer= dur;
            strength = str;
        }

        public static void stopShake()
        {
            timer = 0;
        }

        public static Vector2 getBoardPos()
        {
            if (timer > 0)
            {
                return new Vector2(BOARD.POSX+Game1.NextRandom(strength) - strength/2, BOARD.POSY+Game1.NextRandom(strength) - strength / 2);
            }
            else
                return new Vector2(BOARD.POSX, BOARD.POSY);
        }

        public static void update(int time)
        {
            timer -= time;
        }
        
    }
}
