/*
 * Implements a dino that never swaps animations, since startAttack and startWalk are empty, and
 * moves in steps tied to its animation frames. While changing lanes it slides one pixel per update
 * toward targetY; any opponent is shoved to just left of it instead of being damaged; on death it
 * records the kill and leaves a bones carcass.
 */
using System;
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    class Mastodon : Dino
    {
        public Mastodon(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack)
            : base(pos, vel, name, animWalk, animAttack)
        {
        }

       
        public override void startAttack()
        {
                       
        }

        public override void startWalk()
        {
            
        }


        public override void updateAnim(int timer)
        {
            
            animTimer += timer;
            if (animTimer > anim.speed)
            {
                animFrame++;
                // Subtracting anim.speed keeps leftover time; with speed 100 and 130 ms elapsed,
                // one frame advances and 30 ms carry over. Movement happens only on these frame
                // ticks.
                animTimer -= anim.speed;
                Position += velocity * speed;
            }

            if (animFrame == anim.count)
                animFrame = 0;
        }

        public override void update(int timer)
        {
            if (!IsIdle)
            {

                if (changingLanes)
                {
                    if (Math.Abs(Position.Y - targetY) < 1)
                    {
                        changingLanes = false;
                    }
                    else
                    {
                        if (targetY > Position.Y)
                            Position = new Vector2(Position.X, Position.Y + 1);
                        else
                            Position = new Vector2(Position.X, Position.Y - 1);
                    }
                }

                if (opponent != null)
                {
                    // Type 18 is not moved; others get X set to this X minus a third of each
                    // sprite width, minus 1.
                    if (opponent.type != 18)
                        opponent.Position = new Vector2(Position.X - anim.getModuleWidth() / 3 - opponent.Anim.getModuleWidth() / 3-1, opponent.Position.Y);
                    opponent = null;
                }
                else
                {
                    startWalk();

                }
               

                if (lives <= 0)
                {
                    IsIdle = true;
                    Score.dinosKilled[type]++;
                    ActorManager.addCarcass(Position, PuyoScreen.aBones);
                }

                if (anim != null)
                    updateAnim(timer);

            }
        }
    }

}
