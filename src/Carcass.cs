/*
 * Animates a dead actor's remains: the carcass falls until it reaches y 150, plays its animation
 * once, sinks out of view if it ends on a water or mixed lane, and flashes before turning idle
 * once its timer runs out. newCarcass resets an existing instance so one object can be reused for
 * a new corpse.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuabeNix
{
    class Carcass : Actor
    {
        int carcassTimer = CARCASS.DURATION_BEFORE_FLASH;
        public int offset=0;
        
        public Carcass(Vector2 pos, Animation anim)
            : base(pos, Vector2.Zero, anim)
        {
            Frame = 0;
            lives = -1;
            color = Color.White;
            Position = pos;
            carcassTimer = CARCASS.DURATION_BEFORE_FLASH;
        }

        /// <summary>
        /// Resets the timers, offset, frame, velocity, colour and idle flag that update reads, so a
        /// reused carcass starts fresh.
        /// </summary>
        public void newCarcass(Vector2 pos, Animation anim)
        {
            Frame = 0;
            color = Color.White;
            IsIdle = false;
            Anim = anim;
            Position = pos;
            carcassTimer = CARCASS.DURATION_BEFORE_FLASH;
            offset = 0;
            animTimer = 0;
            velocity = Vector2.Zero;
        }


        /// <summary>
        /// Trims offset pixels from the frame's height, so the sprite appears to sink as offset
        /// grows.
        /// </summary>
        public Rectangle getRectangle(int frame)
        {
            Rectangle rect = Anim.getCurrentModuleRect(frame);
            rect.Height-=offset;
            return rect;
        }

        public override void update(int timer)
        {
            if (!IsIdle)
            {
                // While Y is under 150, gravity adds 0.3 to the vertical speed each update; from
                // 150 on the fall stops.
                if (Position.Y < 150)
                    velocity.Y += 0.3f;
                else
                    velocity.Y = 0;

                Position += velocity;


                carcassTimer -= timer;
                
                if (carcassTimer > 0)
                {
                    animTimer += timer;
                    if (Frame < anim.count - 1 && animTimer > CARCASS.ANIM_SPEED)
                    {
                        animTimer = 0;
                        Frame += 1;
                    }

                    // On the final frame, a carcass on a water or mixed lane sinks one pixel per
                    // update and goes idle once offset exceeds the frame height.
                    if (Frame == anim.count - 1)
                    {
                        if (ActorManager.getLaneTerrain(Position.Y) == LANE_TYPE.WATER || ActorManager.getLaneTerrain(Position.Y) == LANE_TYPE.BOTH)
                            offset++;
                        if (offset > Anim.getModuleHeight())
                        {
                            IsIdle = true;

                        }
                    }

                }
                else
                    if (carcassTimer > -CARCASS.FLASH_DURATION)
                    {
                        // During the flash window, a random alpha each update makes the carcass
                        // flicker until the timer passes -FLASH_DURATION.
                        color.A = (byte)Game1.NextRandom(255);
                    }
                    else
                        IsIdle = true;

            }
        }

        
    }
}
