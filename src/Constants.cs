/*
 * The game's tuning numbers, grouped into small static classes by area. They cover a rhythm
 * mini-game, a shooting game's spawn delay, screen and layout sizes, board state codes, effect
 * timings and a stereo offset helper. ANAGLYPH is the only class with behavior or mutable state.
 * Its getParalax derives a horizontal offset from a point's vertical distance to the horizon line.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace QuabeNix
{
    static class PUMP_IT_MINI_GAME
    {
        public const int FIRST_BEAT_DELAY = 0;
        /// <summary>
        /// There is one beat every 400 ms, so a 2-second stretch holds 5 beats.
        /// </summary>
        public const int MILIS_BETWEEN_BEATS = 400;
        public const int TARGET_LINE = 180;
        public const float THRESHHOLD = 50f;
        public const int SCORE_CORRECT_MOVE = 20;
        public const int SCORE_WRONG_MOVE = -10;
        public const int SCORE_MISS = -5;
        public const int LEFT_COLUMN = 480;
        public const int RIGHT_COLUMN = 560;
    }
    /// <summary>
    /// Indexes into Score.Achievement, each the one its newAchievementScreen shows.
    /// </summary>
    static class ACHIEVEMENTS
    {
        public const int GAMEGEEK = 0;
        public const int CYBIL = 2;
        public const int PROTOTYPE = 4;
    }
    static class SHOOTGAME
    {
        public const int SPAWN_DELAY = 2500;
    }
    static class SCREEN
    {
        public const int WIDTH = 640;
        public const int HEIGHT = 360;
        /// <summary>
        /// Both halves divide exactly, giving HALFWIDTH 320 and HALFHEIGHT 180, the center used by
        /// the screens to place text.
        /// </summary>
        public const int HALFWIDTH = WIDTH / 2;
        public const int HALFHEIGHT = HEIGHT / 2;
        public const int SAFE_ZONE_TOP = 27;
        public const int SAFE_ZONE_LEFT = 48;
        public const int PLAYFIELD_WIDTH = 6;
        public const int PLAYFIELD_HEIGHT = 12;
        public const int LANE_HEIGHT = 45;
        public const int LANE_START_Y = 30;
        public const int PLAYER_LIFE_BAR_START_X = 15;
        public const int PLAYER_LIFE_BAR_START_Y = 250;
        public const int PLAYER_LIFE_BAR_WIDTH = 30;
        public const int PLAYER_LIFE_BAR_HEIGHT = 400;
        public const int DINO_LIFE_BAR_START_X = 390;
        public const int DINO_LIFE_BAR_START_Y = 50;
        public const int DINO_LIFE_BAR_WIDTH = 200;
        public const int DINO_LIFE_BAR_HEIGHT = 30;
    }
    static class BOARD
    {
        /// <summary>
        /// The four board states are distinct codes 0 to 3, so code comparing a state against them
        /// matches at most one.
        /// </summary>
        public const int STATE_READY_FOR_NEW_PAIR = 0;
        public const int STATE_NEEDS_CHECK = 1;
        public const int STATE_GEMS_DROPPING = 2;
        public const int STATE_REGROUPING = 3;
        public const int POSX = 14;
        public const int POSY = 15;

    }
    static class LIGHTNING
    {
        public const int NOISE = 50;
    }
    static class CARCASS
    {
        public const int ANIM_SPEED = 50;
        public const int DURATION_BEFORE_FLASH = 4000;
        public const int FLASH_DURATION = 1000;
    }
    static class ANAGLYPH
    {
        public const float STEREO_DIVERGENCE = 0.05f;
        public const int HORIZON = 180;        
        /// <summary>
        /// FOCAL_POINT is a static field, not a const, so changing it at runtime shifts the result
        /// of every later getParalax call.
        /// </summary>
        public static int FOCAL_POINT = 3;
        /// <summary>
        /// The X offset is |y - 180| * 0.05 - FOCAL_POINT, and Y is always 0. For example, y = 280
        /// gives 100 * 0.05 - 3 = 2, while a point on the horizon (y = 180) gives -3.
        /// </summary>
        public static Vector2 getParalax(Vector2 position)
        {
            return new Vector2((Math.Abs(position.Y - HORIZON) * STEREO_DIVERGENCE) - FOCAL_POINT,0);
        }
        /// <summary>
        /// ENGAGED is a mutable static flag that getParalax does not read.
        /// </summary>
        public static bool ENGAGED = false;
        
        
    }
    
}
