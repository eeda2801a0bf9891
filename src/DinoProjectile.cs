/*
 * Implements a one-hit projectile on the dino side: it deals its damage to the opponent assigned
 * to it and then dies, or goes idle once it passes below y 460.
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
    class DinoProjectile : Dino
    {

        public DinoProjectile(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack)
        {
            a_walk = animWalk;
            a_attack = animAttack;

            anim = animWalk;
            lives = 1;
            totalLives = lives;
            damage = 1;
            // Type 19 hits for 30 instead of the default 1.
            if (name == 19)
                damage = 30;
                
            type = name;
            velocity = vel;
            Position = pos;

         
        }

        public override void update(int timer)
        {
            if (!IsIdle)
            {

                if (opponent != null)
                {
                    attackTimer = 0;
                    
                    // The hit lands once: the opponent is cleared and lives set to 0, so the check
                    // below idles the projectile in the same update.
                    opponent.lives -= damage;
                    

                    opponent = null;

                    lives = 0;
                }
                else
                {
                    startWalk();
                }
                

                if (lives <= 0 || Position.Y > 460)
                {
                    IsIdle = true;
                }

                if (anim != null)
                    updateAnim(timer);

            }
        }
    }
}
