/*
 * A stationary human-side unit with 30 lives whose frame shows how much is left; it never moves or
 * runs an animation, and goes idle at zero or below.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    class Food : Human
    {
        public Food(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, int strength)
            : base(pos, vel, name, animWalk, animAttack, strength)
        {
            this.lives = 30;
            this.totalLives = lives;
        }
        /// <summary>
        /// Lives are set after base.newUnit, so they stay 30 whatever strength is passed.
        /// </summary>
        public override void newUnit(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, int strength)
        {
            base.newUnit(pos, vel, name,animWalk,animAttack, strength);
            lives = 30;
            totalLives = 30;
            Frame = 0;
            IsIdle = false;
        }
        public override void update(int timer)
        {
            if (!IsIdle)
            {
                // Frame 0 shows above 20 lives, frame 1 above 10 up to 20, and frame 2 at 10 or
                // less.
                if (lives > 20) Frame = 0;
                else if (lives > 10) Frame = 1;
                else Frame = 2;
                if (lives <= 0)
                {
                    IsIdle = true;
                }
            }
        }
    }
}
