/*
 * An actor whose x wraps around: past 960 it moves one module width left of 0, and below -320 it
 * jumps to 640 plus its width.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix {
	class Scroller : Actor {

		public float depth= 0f;
		public Scroller(Vector2 pos, Vector2 sp, Animation anim)
			: base(pos, sp, anim) {
		}

		override public void update(int timer) {
			
			if (Position.X > 320 * 3) {
				Position = new Vector2(-Anim.getModuleWidth(), Position.Y);
			}

			if (Position.X < -320) {
				Position = new Vector2(320 * 2 + Anim.getModuleWidth(), Position.Y);
			}
			updateAnim(timer);
		}
	}
}
