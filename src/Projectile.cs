/*
 * Implements a human-side projectile that moves in steps tied to its animation frames and damages
 * the dino set as its opponent. Type 11 has 100 lives and keeps flying after hits; other types
 * have one life and go idle on their first hit.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    class Projectile : Human
    {
        public Projectile(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, int strength)
            : base(pos, vel, name, animWalk, animAttack, strength)
        {
            if (type != 11)
                lives = 1;
            else
            {
                lives = 100;
                speed = STATS.HUMAN_SPEED[11];
            }

            totalLives = lives;
            damage = strength;
        }

        public override void updateAnim(int timer)
        {
            animTimer += timer;
            if (animTimer > anim.speed)
            {
                animFrame++;
                animTimer -= anim.speed;
                // Position changes only when a frame advances, by velocity times speed.
                Position += velocity * speed;
            }

            if (animFrame == anim.count)
                animFrame = 0;
        }

        public override void update(int timer)
        {
            if (!IsIdle)
            {
                foreach (Dino d in ActorManager.enemies)
                {
                    // The scan stops at the first active dino for which
                    // ActorManager.collideWithDinos returns true.
                    if (!d.IsIdle && ActorManager.collideWithDinos(this, d))
                    {
                        break;
                    }
                    
                }

                if (opponent != null)
                {
                    opponent.lives -= damage;
                    // A hit mark is placed half a frame height above the projectile's position.
                    PuyoScreen.hitsMarks.Add(new hit(Position - Vector2.UnitY * anim.getModuleHeight() / 2, 0, 1));
                    if (type != 11)
                    {
                        lives = 0;
                        IsIdle = true;
                    }

                    opponent = null;
                }

                if (lives <= 0)
                {
                    IsIdle = true;
                }

                updateAnim(timer);

            }


        }

    }
}
