/*
 * Tracks one timed gamepad vibration: newRumble starts the motors and sets a countdown, and update
 * subtracts elapsed time, stopping the motors and marking itself idle once the countdown reaches
 * zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace QuabeNix {
	class Rumble {
		public int Length = 0;
		public bool isIdle = true;
		
		PlayerIndex player;

		/// <summary>
		/// Records the player and length but does not start the motors.
		/// </summary>
		public Rumble(PlayerIndex pi, int length, float left, float right) {
	
			isIdle = false;

			Length = length;
			player = pi;
		}

		public void newRumble(PlayerIndex pi, int length, float left, float right) {
		
			isIdle = false;

			Length = length;
			player = pi;
			GamePad.SetVibration(pi, left, right);
		}

		public void update(int timer) {
			Length -= timer;
			if (Length <= 0) {
				GamePad.SetVibration(player, 0, 0);
				isIdle = true;
			}
		}
	}
}
