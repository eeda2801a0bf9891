/*
 * Defines the enemy side: Enemy adds flags and a separate life counter to Actor, Dino switches
 * between walk and attack animations, and Dimorphodon takes off when a unit reaches the top rows.
 * ActorManager keeps pooled dinos and revives them through newSpawn, which resets the per-life
 * fields. Each update, a Dino steps toward its target lane and deals damage once 1000 ms have
 * accumulated. It then drops its opponent so ActorManager tests contact again, and on death it
 * counts the kill and leaves bones.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    class Enemy : Actor
    {
		public bool specialCollisions=false;
		public bool specialDraw=false;
        public int _lives = 1;
        public float scale=1f;

        public virtual void draw(SpriteBatch sb, Vector2 offset)
        {
        }
        /// <summary>
        /// The parameterless form starts active with both special flags set; the other constructor
        /// leaves the field defaults.
        /// </summary>
        public Enemy()
        {
			specialCollisions=true;
			specialDraw=true;
			IsIdle=false;
        }
        public Enemy(Vector2 pos, Vector2 vel, ref Animation ani)
            : base(pos, vel, ani)
        {
        }
        /// <summary>
        /// Counts down _lives, which is separate from the lives field that damage reduces.
        /// </summary>
        public override void wasHit()
        {
            _lives--;
        }
        public override void update(int timer)
        {
            base.update(timer);
        }
    }
    class Dino : Enemy
    {
        protected Animation a_walk;
        protected Animation a_attack;
		protected float targetY=0;
		protected bool changingLanes=false;

        public Dino(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack)
            : base(pos, vel, ref animWalk)
        {
            a_walk = animWalk;
            a_attack = animAttack;
            // Life, attack and type all come from STATS arrays indexed by the type id passed as
            // name.
            lives = STATS.DINO_LIFE[name];
            totalLives = lives;
            damage = STATS.DINO_ATTACK[name];
            type = name;
        }

        /// <summary>
        /// Reinitialises a pooled dino: lane change, state, animation frames, attack flag and
        /// opponent are all reset, so nothing from its previous life carries over.
        /// </summary>
        public void newSpawn(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack)
        {
			changingLanes=false;
            Position = pos;
            velocity = vel;
            a_walk = animWalk;
            a_attack = animAttack;
            lives=STATS.DINO_LIFE[name];
            totalLives = lives;
            damage = STATS.DINO_ATTACK[name];
            type = name;

            IsIdle = false;
            anim = animWalk;

            state = 0;
            attacking = false;
            opponent = null;
            Frame = 0;
            animFrame = 0;
        }
        public Dino()
            : base()
        {
        }
        /// <summary>
        /// Ignored while a lane change is already running. Otherwise the dino returns to walking,
        /// drops its opponent and gets a target 45 px away. A dino at Y 200 heads to 155 on the
        /// first branch (threshold 150) and to 245 on the second (threshold 330).
        /// </summary>
        public virtual void changeLane()
        {
			if(!changingLanes)
			{
				startWalk();
				if(opponent!=null)
				{
					opponent=null;
				}
				changingLanes=true;
				targetY=Position.Y;
				if(Game1.NextRandom(1)==0)
				{
					if(this.Position.Y>150)
						targetY-=45;
					else
						targetY+=45;
				}
				else
				{
					if(this.Position.Y>330)
						targetY-=45;
					else targetY+=45;
				}
			}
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
        public bool isCollidingWithDino()
        {
            foreach (Actor a in ActorManager.enemies)
            {
                if (!a.IsIdle && a != this)
                {
                    // True when another active enemy is within 10 px vertically, has a smaller X
                    // than this one and is closer than half of both module widths added.
                    if (Math.Abs(a.Position.Y - Position.Y) < 10 && a.Position.X + a.Anim.getModuleWidth() / 2 + Anim.getModuleWidth()/2 > Position.X && Position.X > a.Position.X)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public virtual void startWalk()
        {
            if (attacking)
            {
                Anim = a_walk;
                attacking = false;
                // The frame is kept across the switch unless it is past the walk animation's frame
                // count.
                if (Frame > anim.count) 
                    Frame =  0;
            }
        }
        public override void update(int timer)
        {
            if (!IsIdle)
            {
				// Moves 1 px per update toward targetY, so a 45 px lane change takes 45 calls; it
				// ends once within 1 px.
				if(changingLanes)
				{
					if(Math.Abs(this.Position.Y-targetY)<1)
					{
						changingLanes=false;
					}
					else
					{
						if(targetY>Position.Y)
							Position = new Vector2(Position.X, Position.Y + 1);
						else
							Position = new Vector2(Position.X, Position.Y - 1);
					}
				}
                if (opponent != null)
                {
                    attackTimer += timer;
                    if (attackTimer > 1000)
                    {
                        attackTimer = 0;
                        // One blow per 1000 ms of accumulated time; clearing opponent lets
                        // ActorManager.updateActors look for contact again.
                        opponent.lives -= damage;
						opponent=null;
                    }
                }
				else
				{
					startWalk();
				}

                if (lives <= 0)
                {
                    // Each death adds one to Score for this type and spawns a bones carcass at the
                    // current position.
                    IsIdle = true;
					Score.dinosKilled[type]++;
					ActorManager.addCarcass(Position,PuyoScreen.aBones);
                }
                if(anim!=null)
                    updateAnim(timer);
            }
        }
    }
    class Dimorphodon : Dino
    {
        Animation flyWalk;
        Animation flyAttack;
        bool flying = false;
        public Dimorphodon(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, Animation animWalk2, Animation animAttack2)
            : base(pos, vel, name, animWalk, animAttack)
        {
            flyWalk = animWalk2;
            flyAttack = animAttack2;
        }
        /// <summary>
        /// Separate from changeLane(): the target is always Y 55, the flying row.
        /// </summary>
        public  void changeLane(int number)
        {
            if (!changingLanes)
            {
                startWalk();
                if (opponent != null)
                {
                    opponent = null;
                }
                changingLanes = true;
                targetY = 55;
            }
        }

        public override void update(int timer)
        {
            if (!flying)
            {
                // Once any active unit stands above Y 140, the dimorphodon switches for good to
                // the flying animations, reverses to a velocity of 5 px leftward and climbs to Y
                // 55.
                foreach(Human h in ActorManager.units)
                    if (!h.IsIdle && h.Position.Y < 140)
                    {
                        flying = true;
                        animFrame = 0;
                        a_walk = flyWalk;
                        a_attack = flyAttack;
                        velocity = -5 * Vector2.UnitX;
                        changeLane(0);
                        break;
                    }
            }
            base.update(timer);
        }
        public override void updateAnim(int timer)
        {
            animTimer += timer;
            // Movement is tied to frame steps: each time animTimer passes anim.speed, acceleration
            // is added, and the dino moves only if it is walking in state 0.
            if (animTimer > anim.speed)
            {
                velocity += acceleration;
                animFrame++;
                animTimer -= anim.speed;
                if(!attacking && state == 0 )
                    Position += velocity * speed;
            }
            if (animFrame == anim.count)
            {
                // While flying and not attacking, the loop restarts at frame 17 instead of 0.
                if(flying && !attacking)
                animFrame = 17;
                else
                    animFrame = 0;
            }
        }
    }
}
