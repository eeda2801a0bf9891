/*
 * Drives a ranged dinosaur once per update. It steps toward a target lane, then looks for a live
 * human unit ahead of it in its lane. While one is found and the dinosaur is left of X 640, it
 * spits a projectile once per attack cycle. Death is checked after the attack step, which records
 * the kill and leaves bones.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    class Dilophosaurus : Dino
    {
        public Dilophosaurus(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack) : base(pos, vel, name, animWalk, animAttack)
        {
        }

        public override void update(int timer)
        {
            //SMART AI !//
            if (!IsIdle)
            {
                // A lane change moves one pixel per update, so going from Y 100 to a targetY of
                // 140 takes 40 updates; once within one pixel it stops without snapping to
                // targetY.
                if (changingLanes)
                {
                    if (Math.Abs(this.Position.Y - targetY) < 1) changingLanes = false;
                    else
                    {
                        if (targetY > this.Position.Y) this.Position = new Vector2(this.Position.X, this.Position.Y + 1);
                        else this.Position = new Vector2(this.Position.X, this.Position.Y - 1);
                    }
                }
                bool foundTarget = false;
                // Picks the first matching unit in list order, not the nearest; a human counts as
                // ahead when its X is smaller, and as in lane when its Y differs by under 20.
                foreach (Human u in ActorManager.units)
                {
                    if (!u.IsIdle && u.type != 18 && u.type != 21 && Math.Abs(u.Position.Y - Position.Y) < 20 && u.Position.X < Position.X)
                    {
                        this.opponent = u;
                        this.startAttack();
                        foundTarget = true;
                        break;
                    }
                }
                if(!foundTarget) this.startWalk();
                attacking = foundTarget;

                // A target found at X 640 or beyond still leads to startWalk below, so no spit is
                // fired there.
                if (opponent != null && this.attacking && this.Position.X < 640)
                {
                    attackTimer += timer;

                    // One spit per attack cycle, timed to animation frame 10; attackTimer, cleared
                    // by the spit, keeps a frame that lasts several updates from spitting on each.
                    if (Frame == 10 && attackTimer > anim.speed)
                    {
                        attackTimer = 0;
                        // The spit starts 30 pixels ahead of the dinosaur with an X velocity of
                        // -5; it carries type 18, the same number the target scan skips.
                        ActorManager.enemiesToAdd.Add(new DinoProjectile(Position - Vector2.UnitX * 30, -Vector2.UnitX * 5, 18, PuyoScreen.a_spit, PuyoScreen.a_spit));
                    }
                }
                else
                {
                    this.startWalk();
                }
                if (lives <= 0)
                {
                    IsIdle = true;
                    Score.dinosKilled[type]++;
                    ActorManager.addCarcass(this.Position, PuyoScreen.aBones);
                }
                if (anim != null) updateAnim(timer);
            }
        }
    }
}
