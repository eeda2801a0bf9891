using System;
using Microsoft.Xna.Framework;

namespace QuabeNix {
	/// <summary>
	/// Walks in steps tied to animation frames, pauses while fighting, and deals damage on one
	/// specific frame of the attack animation.
	/// </summary>
	class Patasautolophus : Dino {
		public Patasautolophus(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack)
			: base(pos, vel, name, animWalk, animAttack) {
		}

		override public void updateAnim(int timer) {
			animTimer += timer;
			// Movement happens only when a frame advances, so walking speed scales with anim.speed
			// as well as speed.
			if (animTimer > anim.speed) {
				animFrame++;
				animTimer -= anim.speed;

				if (!attacking && state == 0)
					Position += velocity * speed;
			}
			// Wraps after the increment so animFrame stays in 0..count-1.
			if (animFrame == anim.count)
				animFrame = 0;
		}
		
		override public void update(int timer) {
			if (!IsIdle) {
				if (changingLanes) {
					if (Math.Abs(Position.Y - targetY) < 1) {
						changingLanes = false;
					} else {
						if (targetY > Position.Y)
							Position = new Vector2(Position.X, Position.Y + 1);
						else
							Position = new Vector2(Position.X, Position.Y - 1);
					}
				}
				if (opponent != null) {
					state = 1;
					attackTimer += timer;
					
					// Damage and knockback land on frame 21 only, so the attack animation needs at
					// least 22 frames or no hit is dealt. attackTimer, cleared by the hit, keeps a
					// frame that lasts several updates from hitting on each of them.
					if (anim == a_attack && Frame == 21 && attackTimer > anim.speed) {//SLAM
						attackTimer = 0;
						opponent.lives -= damage;

						// The cast throws if the opponent is not a Human.
						Human h = (Human)opponent;
						h.pushBack = speed * velocity * 50f;
					}

					// Clearing opponent on the last frame ends the attack; the next update falls
					// back to walking.
					if (anim == a_attack && Frame == a_attack.count - 1) {
						attackTimer = 0;
						opponent = null;
					}
				} else {
					startWalk();
					state = 0;
				}

				// Death is checked after the attack step, so a dino can still hit on the same
				// update it dies.
				if (lives <= 0) {//this isn't supposed to be in update, but it works.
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
