/*
 * A Human that, once its walking time past the spawn point exceeds 10000, plays its attack
 * animation and, on that animation's last frame, adds unit type 18 at its position before walking
 * again.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix {
	class Cook : Human {
		int walkingTime = 0;

		public Cook(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack, int strength)
			: base(pos, vel, name, animWalk, animAttack, strength) {
		}

		public override void update(int timer) {
			if (!attacking && Position.X > PuyoScreen.spawnPoint.X)
				walkingTime += timer;
			if (walkingTime > 10000) {
				state = 1;
				walkingTime = 0;
				anim = a_attack;
				Frame = 0;
			}
			// This runs before base.update so the last attack frame is seen before the base update
			// moves on.
			if (state == 1 && Frame == anim.count - 1) {
					ActorManager.addUnit(18, Position, PuyoScreen.a_food, PuyoScreen.a_food, 0);
					Frame = 0;
					anim = a_walk;
					state = 0;
		
			}
			base.update(timer);
		}

		public override void reset() {
			walkingTime = 0;
			base.reset();
		}
	}
}
