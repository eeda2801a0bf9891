/*
 * Animates a falling snow particle. Type 0 accelerates downward, fades by one alpha step per
 * update and then goes idle. Any other type sways sideways on a sine, fades in half steps and
 * respawns near the top when fully faded or off screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    class Particle : Actor
    {
        /// <summary>
        /// Counts elapsed milliseconds and is reset only when a type 0 particle finishes fading.
        /// </summary>
        private int life = 0;
        /// <summary>
        /// Keeps the fractional alpha, because 0.5 steps cannot be stored in the byte color.A.
        /// </summary>
        private float transparency = 255f;
        public float swayTimer;
        
        public Particle()
            : base()
        {
            IsIdle = true;
            speed = 1f;
            size = 1f;
        }

        public override void update(int timer)
        {
            swayTimer += timer;
            if (swayTimer > 1000f) swayTimer = 0f;
            if (type == 0)//snow
            {
                // Adds a fixed 0.04 per call regardless of timer, so the fall speed depends on the
                // update rate.
                velocity.Y += 0.04f;
            }
            else //Snow2
            {
                // Sway amplitude is 0.5. Over 1000 ms, swayTimer/500 covers only 2 radians, so the
                // sine never completes a full cycle before the reset.
                velocity.X = (float)Math.Sin(swayTimer / 500f) / 2;
            }
            base.update(timer);
            life += timer;
            if (type == 0) //Snow
            {
                // speed (1 from the constructor) acts as the alpha floor. From 255 the alpha drops
                // one per update until it reaches 1, and the next update goes idle.
                if (color.A > speed)
                    color.A -= 1;
                else
                {
                    life = 0;
                    IsIdle = true;
                }
            }
            else //Snow2
            {
                // From 255 it takes 509 updates to reach 0.5, which the byte cast truncates to 0
                // and triggers the respawn.
                transparency -= 0.5f;
                color.A = (byte)transparency;
                if (color.A == 0)
                {
                    IsIdle = false;
                    Position = new Vector2(Game1.NextRandom(640), -Game1.NextRandom(20));
                    color.A = 255;
                    transparency = 255f;
                }
                
            }
            if (anim != null)
                updateAnim(timer);
            // The bounds leave a 20-pixel margin beyond a 640-wide area and allow anything up to y
            // = 360 below.
            if (Position.X > 660f ||
               Position.X < -20 ||
               Position.Y > 360f)
            {
                IsIdle = true;
                // Type 0 stays idle off screen, while other types are put back into play at once.
                if (type != 0)
                {
                    IsIdle = false;
                    Position = new Vector2(Game1.NextRandom(640), -Game1.NextRandom(20));
                    color.A = 255;
                    transparency = 255f;
                }
            }


        }
    }
}
