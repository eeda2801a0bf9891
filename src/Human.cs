/*
 * Defines the player's units. Human builds its stats from STATS by type id plus a strength bonus,
 * and newUnit fully resets a pooled instance for reuse by ActorManager.addUnit. Each update scans
 * active dinos through ActorManager.collideWithDinos, which sets the opponent, then deals damage
 * every 1000 ms, leaves bones at zero lives and eases out any push-back. Trap and SlingShot
 * replace that update: a trap hits hard and expires at frame 9, and a slingshot fires stone
 * projectiles through addUnit.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    class Human : Actor
    {
        protected Animation a_walk;
        protected Animation a_attack;
		/// <summary>
		/// Knock-back offset that update drains, halving it on each call.
		/// </summary>
		public Vector2 pushBack;
		
        public Human(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, int strength)
            : base(pos, vel, animWalk)
        {
            a_walk = animWalk;
            a_attack = animAttack;
            // Each stat is read only when the type id is inside its STATS array, so other ids keep
            // the defaults. Strength adds 2 per point to life and attack. Size grows by strength /
            // 6 in integer steps and is capped at 1.5, so strength 5 adds nothing and strength 6
            // adds 1.
            if (STATS.HUMAN_LIFE.Count() > name)
                lives = STATS.HUMAN_LIFE[name]+strength*2;
            totalLives = lives;
            if (STATS.HUMAN_ATTACK.Count() > name)
                damage = STATS.HUMAN_ATTACK[name]+strength*2;
            if (STATS.HUMAN_SPEED.Count() > name)
                speed = STATS.HUMAN_SPEED[name];
            type = name;
            size += strength / 6;
            if (size > 1.5) size = 1.5f;
        }
        public virtual void newUnit(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, int strength)
        {
            a_walk = animWalk;
            a_attack = animAttack;
            // lives falls back to 1 when the id has no life entry.
            lives = 1;
            if (STATS.HUMAN_LIFE.Count() > name)
                lives = STATS.HUMAN_LIFE[name]+strength*2;
            totalLives = lives;
            if (STATS.HUMAN_ATTACK.Count() > name)
                damage = STATS.HUMAN_ATTACK[name] + strength * 2;
            if (STATS.HUMAN_SPEED.Count() > name)
                speed = STATS.HUMAN_SPEED[name];
            type = name;
            // size starts again from 1, so a reused unit does not keep its old size.
            size = 1 + strength / 6;
            // Strength 6 gives 1 + 1 = 2 here, which is capped to 1.5.
            if (size > 1.5) size = 1.5f;
            Anim = a_walk;
            state = 0;

            IsIdle = false;
            Position = pos;
            velocity = vel;
            Frame = 0;
            animFrame = 0;
            attacking = false;
        }
        public virtual void startAttack()
        {
            if (!attacking)
            {
                Anim = a_attack;
                attacking = true;
                Frame = 0;
            }
        }
        public virtual void startWalk()
        {
            if (attacking)
            {
                Anim = a_walk;
                attacking = false;
                Frame = 0;
            }
        }
        public override void update(int timer)
        {
            if (!IsIdle)
            {
                bool attacked = false;

                // Stops at the first dino it engages; with none, the unit returns to walking, and
                // attacking mirrors whether contact was found on this call.
                foreach (Dino d in ActorManager.enemies)
                {
                    if (!d.IsIdle)
                        if (ActorManager.collideWithDinos(this, d))
                        {
                            startAttack();
                            attacked = true;
                            break;
                        }
                }
                if (!attacked) startWalk();
                attacking = attacked;
                if (opponent != null && attacking)
                {
                    attackTimer += timer;
                    // Damage is dealt once per 1000 ms of accumulated contact time.
                    if (attackTimer > 1000)
                    {
                        attackTimer = 0;
                        opponent.lives -= damage;
                    }
                }
                else if (state == 0 && !attacking)
                {
                    startWalk();
                }

                if (lives <= 0)
                {
                    IsIdle = true;
                    ActorManager.addCarcass(Position,PuyoScreen.aHBones);
                }
                if (anim != null)
                    updateAnim(timer);

                // Only leftward push-back is applied. A value of -8 moves the unit 4, 2, 1, 0.5,
                // 0.25, 0.125 and 0.0625 px over successive calls, then clears once it is above
                // -0.1. Any rightward value is cleared at once.
                if (pushBack.X < -.1f)
                {
                    pushBack /= 2;
                    Position += pushBack;
                }
                else
                    pushBack = Vector2.Zero;
            }
        }
    }

    class Trap : Human
    {
        public Trap(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, int strength)
            : base(pos, vel, name, animWalk, animAttack,strength)
        {
            // Fixed at 30 lives whatever the strength.
            lives = 30;
            totalLives = lives;
        }
        public override void update(int timer)
        {
            if (!IsIdle)
            {
                bool attacked = false;

                foreach (Dino d in ActorManager.enemies)
                {
                    if (!d.IsIdle)
                        if (ActorManager.collideWithDinos(this, d))
                        {
                            startAttack();
                            attacked = true;
                            break;
                        }
                }
                // Once set, attacking stays true for the trap, and it deals 30 damage to its
                // opponent on every update rather than on a timer.
                if (!attacking) attacking = attacked;
                if (opponent != null && attacking)
                {
                    opponent.lives -= 30;
                }
                else if (state == 0 && !attacking)
                {
                    startWalk();
                }

                if (lives <= 0)
                {
                    IsIdle = true;
                }
                // The trap's animation only runs while attacking, and reaching frame 9 sets lives
                // to 0, so the trap is retired on the next update without leaving bones.
                if (anim != null && attacking)
                    updateAnim(timer);
                if(Frame==9)
                    lives = 0;

            }
        }
    }
    class SlingShot : Human
    {
        public SlingShot(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, int strength)
            : base(pos, vel, name, animWalk, animAttack,strength)
        {
        }
        public override void update(int timer)
        {
            if (!IsIdle)
            {
                // acceleration serves as knock-back here: it is halved and applied while its
                // squared length exceeds 0.4, then zeroed.
                if (acceleration.LengthSquared() > .4f)
                {
                    acceleration /= 2;
                    Position += acceleration;
                }
                else
                    acceleration = Vector2.Zero;
                bool attacked = false;

                foreach (Dino d in ActorManager.enemies)
                {
                    // Targets the first active dino within 20 px vertically that is to the right
                    // and still left of X 640.
                    if (!d.IsIdle && Math.Abs(d.Position.Y - Position.Y) < 20 && d.Position.X > Position.X && d.Position.X < 640)
                    {
                        opponent = d;
                        startAttack();
                        attacked = true;
                        break;
                    }
                }
                if (!attacked) startWalk();
                attacking = attacked;
                if (opponent != null && attacking)
                {
                    attackTimer += timer;
                    // Fires only when more than 300 ms have built up and the animation is on frame
                    // 22; the timer keeps growing until both hold. The stone is added through
                    // addUnit as a type 19 unit with strength 4, and a new stone is queued rather
                    // than added to units, which updateActors is enumerating at this point.
                    if (attackTimer > 300)
                    {
                        if (Frame == 22)
                        {
                            attackTimer = 0;
                            ActorManager.addUnit(19, Position, new Animation(20, 1, 20, 30, PuyoScreen.t_stone), new Animation(20, 1, 20, 30, PuyoScreen.t_stone), 4);
                        }
                    }
                }
                else
                {
                    startWalk();
                }

                if (lives <= 0)
                {
                    IsIdle = true;
                    ActorManager.addCarcass(Position,PuyoScreen.aHBones);
                }
                if (anim != null)
                    updateAnim(timer);
            }
        }
    }
}
