/*
 * A human unit that throws one javelin and then fights like an ordinary human. Before the throw it
 * picks a live dinosaur ahead in its lane and runs the first attack animation through
 * startAttackEX. At frame 18, once over 300 ms of attack time has built up, it spawns the javelin
 * as a type 20 unit and sets launched. After that base.update runs, and the overridden startWalk
 * and startAttack switch to the second pair of animations, acting only once launched is set.
 * newUnit clears both flags so that a reused unit throws again.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    class Javaliner : Human
    {

        Animation a_attack1;
        Animation a_walk1;
        bool launched = false;
        bool startedThrowing = false;

        public Javaliner(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, Animation animWalk2, Animation animAttack2, int strength) : base(pos, vel, name, animWalk, animAttack, strength)
        {

            this.a_attack1 = animAttack2;
            this.a_walk1 = animWalk2;
        }
        public override void update(int timer)
        {
            //SMART AI !//
            if (!IsIdle)
            {
                // attacking is set first because startWalk only switches animation when launched
                // and attacking are both true; before the throw the call changes nothing.
                if (startedThrowing && Frame == a_attack.count - 1)
                {
                    attacking = true;
                    startWalk();
                    startedThrowing = false;
                }
                bool foundTarget = false;

                if (!launched)
                {
                    foreach (Dino u in ActorManager.enemies)
                    {
                        // A target must be right of the thrower and left of X 640, with Y within
                        // 20; the first one in list order wins.
                        if (!u.IsIdle && Math.Abs(u.Position.Y - Position.Y) < 20 && u.Position.X > Position.X && u.Position.X < 640)
                        {
                            this.opponent = u;
                            this.startAttackEX();
                            foundTarget = true;
                            startedThrowing = true;
                            break;
                        }
                    }
                    // This is reset to the scan result on every update, so startAttackEX sees
                    // attacking as true on later updates and does not restart the animation at
                    // frame 0.
                    attacking = foundTarget;

                    if (startedThrowing)
                    {
                        attackTimer += timer;
                        if (attackTimer > 300)
                        {

                            if (Frame == 18)
                            {
                                attackTimer = 0;
                                //throwspear
                                launched = true;

                                ActorManager.addUnit(20, Position, new Animation(1, 1, 1, 1, PuyoScreen.t_javelin), new Animation(1, 1, 1, 1, PuyoScreen.t_javelin), 10);

                            }
                        }
                    }
                    if (this.lives < 0)
                    {
                        this.IsIdle = true;
                        ActorManager.addCarcass(this.Position, PuyoScreen.aHBones);
                    }
                    if (Anim != null) updateAnim(timer);
                }
                else
                {
                    base.update(timer);
                }
            }
        }
        public override void newUnit(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, int strength)
        {
            launched = false;
            startedThrowing = false;
            this.a_walk = animWalk;
            this.a_attack = animAttack;
            // Each stat is read only when name indexes inside its table; otherwise the value from
            // earlier use stays. Lives and damage gain twice the strength, so strength 4 adds 8.
            if (STATS.HUMAN_LIFE.Count() > name) this.lives = STATS.HUMAN_LIFE[name] + strength * 2;
            this.totalLives = lives;
            if (STATS.HUMAN_ATTACK.Count() > name) this.damage = STATS.HUMAN_ATTACK[name] + strength * 2;
            if (STATS.HUMAN_SPEED.Count() > name) this.speed = STATS.HUMAN_SPEED[name];
            type = name;
            // Size starts again from 1, so it does not grow with every reuse.
            size = 1 + strength / 6;
            // With integer strength, 1 + strength / 6 is 1 for strength 0 to 5 and 2 from 6 up, so
            // after the clamp size is only ever 1 or 1.5.
            if (size > 1.5f) size = 1.5f;
            Anim = a_walk;
            state = 0;
            IsIdle = false;
            Position = pos;
            this.velocity = vel;
            Frame = 0;
            animFrame = 0;
            attacking = false;
        }
        public override void startWalk()
        {
            if (launched && attacking)
            {
                Anim = a_walk1;
                attacking = false;
                Frame = 0;
            }
        }
        public override void startAttack()
        {
            if (launched && !attacking)
            {
                Anim = a_attack1;
                attacking = true;
                Frame = 0;
            }
        }
        public void startAttackEX()
        {
            if (!attacking)
            {
                Anim = a_attack;
                attacking = true;
                Frame = 0;
            }
        }

    }
}
