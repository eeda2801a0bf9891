/*
 * Keeps the current and previous keyboard state and the states of four gamepads, refreshed by
 * Update once per frame. The query methods compare the two frames to tell a new press from a held
 * one. Update also runs an auto-repeat countdown for each pad's left and right stick in r_keys and
 * r_keysRight, which IsRepeatingDirectional and IsRepeatingDirectionalRight read. Update must run
 * before the queries each frame, or the edge tests compare stale states. The gamepad queries take
 * a nullable PlayerIndex: null tries pads One to Four and stops at the first match, so the out
 * playerIndex is that pad, or Four when none matched.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace QuabeNix {
	public class InputState
	{
		/// <summary>
		/// Sizes the gamepad arrays and the loop in Update. The two repeat arrays are hard-coded to
		/// 4, so raising this value would make Update index past their ends.
		/// </summary>
		public const int MaxInputs = 4;
		public KeyboardState CurrentKeyboardStates;
		/// <summary>
		/// Indexed by (int)PlayerIndex, as are all the per-pad arrays here.
		/// </summary>
		public readonly GamePadState[] CurrentGamePadStates;
		public KeyboardState LastKeyboardStates;
		public readonly GamePadState[] LastGamePadStates;
		/// <summary>
		/// Set to true the first time a pad reports connected and never cleared in this class, so
		/// it records "seen at least once".
		/// </summary>
		public readonly bool[] GamePadWasConnected;

		/// <summary>
		/// Array elements start as default structs rather than through the repeatingKeys
		/// constructor, so timeTillRepeat is 0 until the first release resets it. A first hold can
		/// therefore pulse on its first counted frame.
		/// </summary>
		public readonly repeatingKeys[] r_keys = new repeatingKeys[4];
		public readonly repeatingKeys[] r_keysRight = new repeatingKeys[4];

		/// <summary>
		/// Constructs a new input state.
		/// </summary>
		public InputState()
		{
			CurrentKeyboardStates = new KeyboardState();
			CurrentGamePadStates = new GamePadState[MaxInputs];

			LastKeyboardStates = new KeyboardState();
			LastGamePadStates = new GamePadState[MaxInputs];

			GamePadWasConnected = new bool[MaxInputs];
		}

		/// <summary>
		/// Reads the latest state of the keyboard and gamepads and updates the gamepad repeat
		/// state.
		/// </summary>
		public void Update(GameTime gametime)
		{
			// KeyboardState is a struct, so this assignment saves the previous frame's snapshot
			// before the new read replaces it.
			LastKeyboardStates = CurrentKeyboardStates;
			CurrentKeyboardStates = Keyboard.GetState();

			for (int i = 0; i < MaxInputs; i++)
			{	
				// The repeat trigger is a one-frame pulse. Clearing it here means
				// IsRepeatingDirectional is true only on the frame the countdown expires.
				r_keys[i].triggerNewKeyPress = false;
				r_keysRight[i].triggerNewKeyPress = false;

				// The last gamepad state is kept before the new read, as with the keyboard; each
				// "held" test below needs the stick past 0.5 on both frames.
				LastGamePadStates[i] = CurrentGamePadStates[i];
				CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
				// The checks run in the order right, left, up, down and only one branch wins. A
				// diagonal hold past 0.5 on both axes is therefore recorded as the X direction.
				if (CurrentGamePadStates[i].ThumbSticks.Left.X > 0.5 && LastGamePadStates[i].ThumbSticks.Left.X > 0.5)
				{
					r_keys[i].maintainingDirectional = true;
					r_keys[i].maintainingDirection = DIRECTION.RIGHT;
					r_keys[i].maintainingTimer += gametime.ElapsedGameTime.Milliseconds;
				}
				else if (CurrentGamePadStates[i].ThumbSticks.Left.X < -0.5 && LastGamePadStates[i].ThumbSticks.Left.X < -0.5)
				{
					r_keys[i].maintainingDirectional = true;
					r_keys[i].maintainingDirection = DIRECTION.LEFT;
					r_keys[i].maintainingTimer += gametime.ElapsedGameTime.Milliseconds;
				}
				else if (CurrentGamePadStates[i].ThumbSticks.Left.Y > 0.5 && LastGamePadStates[i].ThumbSticks.Left.Y > 0.5)
				{
					r_keys[i].maintainingDirectional = true;
					r_keys[i].maintainingDirection = DIRECTION.UP;
					r_keys[i].maintainingTimer += gametime.ElapsedGameTime.Milliseconds;
				}
				else if (CurrentGamePadStates[i].ThumbSticks.Left.Y < -0.5 && LastGamePadStates[i].ThumbSticks.Left.Y < -0.5)
				{
					r_keys[i].maintainingDirectional = true;
					r_keys[i].maintainingDirection = DIRECTION.DOWN;
					r_keys[i].maintainingTimer += gametime.ElapsedGameTime.Milliseconds;
				}
				else
				{
					// Any frame without a two-frame hold resets the countdown, so the next hold
					// waits the full TIME_TILL_REPEAT before its first pulse.
					r_keys[i].maintainingDirectional = false;
					r_keys[i].maintainingTimer = 0;
					r_keys[i].timeTillRepeat = KEYS.TIME_TILL_REPEAT;
				}
				// The first pulse comes about TIME_TILL_REPEAT ms after the second consecutive
				// held frame, then one every REPEAT_DELAY ms while the hold lasts.
				if (r_keys[i].maintainingDirectional)
				{
					r_keys[i].timeTillRepeat -= gametime.ElapsedGameTime.Milliseconds;
					// Uses <= so a long frame that overshoots still fires. The negative remainder
					// is dropped when the countdown is reset to REPEAT_DELAY.
					if (r_keys[i].timeTillRepeat <= 0)
					{
						r_keys[i].triggerNewKeyPress = true;
						r_keys[i].timeTillRepeat = KEYS.REPEAT_DELAY;
					}
				}

				// Same hold-and-repeat logic for the right stick, also at 0.5, which is looser
				// than the 0.9 used by isNewDirectionalRight.
				if (CurrentGamePadStates[i].ThumbSticks.Right.X > 0.5 && LastGamePadStates[i].ThumbSticks.Right.X > 0.5)
				{
					r_keysRight[i].maintainingDirectional = true;
					r_keysRight[i].maintainingDirection = DIRECTION.RIGHT;
					r_keysRight[i].maintainingTimer += gametime.ElapsedGameTime.Milliseconds;
				}
				else if (CurrentGamePadStates[i].ThumbSticks.Right.X < -0.5 && LastGamePadStates[i].ThumbSticks.Right.X < -0.5)
				{
					r_keysRight[i].maintainingDirectional = true;
					r_keysRight[i].maintainingDirection = DIRECTION.LEFT;
					r_keysRight[i].maintainingTimer += gametime.ElapsedGameTime.Milliseconds;
				}
				else if (CurrentGamePadStates[i].ThumbSticks.Right.Y > 0.5 && LastGamePadStates[i].ThumbSticks.Right.Y > 0.5)
				{
					r_keysRight[i].maintainingDirectional = true;
					r_keysRight[i].maintainingDirection = DIRECTION.UP;
					r_keysRight[i].maintainingTimer += gametime.ElapsedGameTime.Milliseconds;
				}
				else if (CurrentGamePadStates[i].ThumbSticks.Right.Y < -0.5 && LastGamePadStates[i].ThumbSticks.Right.Y < -0.5)
				{
					r_keysRight[i].maintainingDirectional = true;
					r_keysRight[i].maintainingDirection = DIRECTION.DOWN;
					r_keysRight[i].maintainingTimer += gametime.ElapsedGameTime.Milliseconds;
				}
				else
				{
					r_keysRight[i].maintainingDirectional = false;
					r_keysRight[i].maintainingTimer = 0;
					r_keysRight[i].timeTillRepeat = KEYS.TIME_TILL_REPEAT;
				}
				if (r_keysRight[i].maintainingDirectional)
				{
					r_keysRight[i].timeTillRepeat -= gametime.ElapsedGameTime.Milliseconds;
					if (r_keysRight[i].timeTillRepeat <= 0)
					{
						r_keysRight[i].triggerNewKeyPress = true;
						r_keysRight[i].timeTillRepeat = KEYS.REPEAT_DELAY;
					}
				}
				if (CurrentGamePadStates[i].IsConnected) { GamePadWasConnected[i] = true; }
			}
		}
		
		/// <summary>
		/// Returns the left stick vector of the given pad. For null it returns Vector2.Zero and
		/// leaves playerIndex at the enum default, PlayerIndex.One.
		/// </summary>
		public Vector2 getLeftThumbStick(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			playerIndex = new PlayerIndex();
			if (controllingPlayer.HasValue)
			{
				playerIndex = controllingPlayer.Value;
				int i = (int)playerIndex;
				return CurrentGamePadStates[i].ThumbSticks.Left;
			}
			return Vector2.Zero;
		}

		/// <summary>
		/// Helper for checking if a key was newly pressed during this update.
		/// </summary>
		public bool IsNewKeyPress(Keys key)
		{
			// True only on the first frame the key is down, so it depends on Update running
			// exactly once between checks.
			return (CurrentKeyboardStates.IsKeyDown(key) && LastKeyboardStates.IsKeyUp(key));
		}
		public bool IsKeyPressed(Keys key)
		{
			return (CurrentKeyboardStates.IsKeyDown(key));
		}
		/// <summary>
		/// Edge test on the left stick: true only on the frame an axis first crosses 0.5 in the
		/// asked direction. A dir matching no case returns false.
		/// </summary>
		public bool isNewDirectional(int dir, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			bool val = false;
			if (controllingPlayer.HasValue)
			{
				playerIndex = controllingPlayer.Value;
				int i = (int)playerIndex;
				switch (dir)
				{
					case DIRECTION.UP: //Arriba
						if (CurrentGamePadStates[i].ThumbSticks.Left.Y > 0.5 && LastGamePadStates[i].ThumbSticks.Left.Y <= 0.5) { val = true; }
						break;
					case DIRECTION.DOWN: //Abajo
						if (CurrentGamePadStates[i].ThumbSticks.Left.Y < -0.5 && LastGamePadStates[i].ThumbSticks.Left.Y >= -0.5) { val = true; }
						break;
					case DIRECTION.LEFT: //Izquierda
						if (CurrentGamePadStates[i].ThumbSticks.Left.X < -0.5 && LastGamePadStates[i].ThumbSticks.Left.X >= -0.5) { val = true; }
						break;
					case DIRECTION.RIGHT: //Derecha
						if (CurrentGamePadStates[i].ThumbSticks.Left.X > 0.5 && LastGamePadStates[i].ThumbSticks.Left.X <= 0.5) { val = true; }
						break;
					case DIRECTION.TOP_LEFT: //DiagonalArribaIzquierda
					case DIRECTION.BOTTOM_LEFT: //DiagonalAbajoIzquierda
					case DIRECTION.BOTTOM_RIGHT: //DiagonalAbajoDerecha
					case DIRECTION.TOP_RIGHT: //DiagonalArribaDerecha
						throw new Exception("isNewDirectional not implemented for intermediate cardinal points");

				}
				return val;
			}
			else
			{
				// Short-circuit order means each call overwrites playerIndex, so the out value
				// names the first pad that matched.
				return (isNewDirectional(dir, PlayerIndex.One, out playerIndex) ||
					isNewDirectional(dir, PlayerIndex.Two, out playerIndex) ||
					isNewDirectional(dir, PlayerIndex.Three, out playerIndex) ||
					isNewDirectional(dir, PlayerIndex.Four, out playerIndex));
			}
		}
		/// <summary>
		/// Level test on the left stick: true on every frame the axis is past 0.5, with no
		/// comparison to the last frame.
		/// </summary>
		public bool isDirectional(int dir, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			bool val = false;
			if (controllingPlayer.HasValue)
			{
				playerIndex = controllingPlayer.Value;
				int i = (int)playerIndex;
				switch (dir)
				{
					case DIRECTION.UP: //Arriba
						if (CurrentGamePadStates[i].ThumbSticks.Left.Y > 0.5) { val = true; }
						break;
					case DIRECTION.DOWN: //Abajo
						if (CurrentGamePadStates[i].ThumbSticks.Left.Y < -0.5) { val = true; }
						break;
					case DIRECTION.LEFT: //Izquierda
						if (CurrentGamePadStates[i].ThumbSticks.Left.X < -0.5) { val = true; }
						break;
					case DIRECTION.RIGHT: //Derecha
						if (CurrentGamePadStates[i].ThumbSticks.Left.X > 0.5) { val = true; }
						break;
					case DIRECTION.TOP_RIGHT: //DiagonalArribaDerecha
						// Diagonals recurse with the same non-null player, so playerIndex is
						// unchanged. For example (0.7, 0.7) gives TOP_RIGHT true, while (0.9, 0.3)
						// gives false.
						if (isDirectional(DIRECTION.UP, controllingPlayer, out playerIndex) && isDirectional(DIRECTION.RIGHT, controllingPlayer, out playerIndex))
						{
							val = true;
						}
						break;
					case DIRECTION.BOTTOM_RIGHT: //DiagonalAbajoDerecha
						if (isDirectional(DIRECTION.DOWN, controllingPlayer, out playerIndex) && isDirectional(DIRECTION.RIGHT, controllingPlayer, out playerIndex))
						{
							val = true;
						}
						break;
					case DIRECTION.BOTTOM_LEFT: //DiagonalAbajoIzquierda
						if (isDirectional(DIRECTION.DOWN, controllingPlayer, out playerIndex) && isDirectional(DIRECTION.LEFT, controllingPlayer, out playerIndex))
						{
							val = true;
						}
						break;
					case DIRECTION.TOP_LEFT: //DiagonalArribaIzquierda
						if (isDirectional(DIRECTION.UP, controllingPlayer, out playerIndex) && isDirectional(DIRECTION.LEFT, controllingPlayer, out playerIndex))
						{
							val = true;
						}
						break;
				}
				return val;
			}
			else
			{
				return (isDirectional(dir, PlayerIndex.One, out playerIndex) ||
					isDirectional(dir, PlayerIndex.Two, out playerIndex) ||
					isDirectional(dir, PlayerIndex.Three, out playerIndex) ||
					isDirectional(dir, PlayerIndex.Four, out playerIndex));
			}
		}

		/// <summary>
		/// Right-stick edge test with a stricter 0.9 threshold. Diagonal directions match no case
		/// and return false.
		/// </summary>
		public bool isNewDirectionalRight(int dir, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			bool val = false;
			if (controllingPlayer.HasValue)
			{
				playerIndex = controllingPlayer.Value;
				int i = (int)playerIndex;
				switch (dir)
				{
					case DIRECTION.UP: //Arriba
						if (CurrentGamePadStates[i].ThumbSticks.Right.Y > 0.9 && LastGamePadStates[i].ThumbSticks.Right.Y <= 0.9) { val = true; }
						break;
					case DIRECTION.DOWN: //Abajo
						if (CurrentGamePadStates[i].ThumbSticks.Right.Y < -0.9 && LastGamePadStates[i].ThumbSticks.Right.Y >= -0.9) { val = true; }
						break;
					case DIRECTION.LEFT: //Izquierda
						if (CurrentGamePadStates[i].ThumbSticks.Right.X < -0.9 && LastGamePadStates[i].ThumbSticks.Right.X >= -0.9) { val = true; }
						break;
					case DIRECTION.RIGHT: //Derecha
						if (CurrentGamePadStates[i].ThumbSticks.Right.X > 0.9 && LastGamePadStates[i].ThumbSticks.Right.X <= 0.9) { val = true; }
						break;
					case DIRECTION.CENTER: //Neutral
						// Compares squared length to avoid a square root, so the radius is
						// sqrt(0.2), about 0.447. For example, last (0.5, 0) gives 0.25 and
						// current (0.3, 0) gives 0.09, so this returns true on the release frame.
						if (CurrentGamePadStates[i].ThumbSticks.Right.LengthSquared() < 0.2 && LastGamePadStates[i].ThumbSticks.Right.LengthSquared() > 0.2) { val = true; }
						break;
				}
				return val;
			}
			else
			{
				return (isNewDirectionalRight(dir, PlayerIndex.One, out playerIndex) ||
					isNewDirectionalRight(dir, PlayerIndex.Two, out playerIndex) ||
					isNewDirectionalRight(dir, PlayerIndex.Three, out playerIndex) ||
					isNewDirectionalRight(dir, PlayerIndex.Four, out playerIndex));
			}
		}

		/// <summary>
		/// Reads only what Update computed. It is true when the held direction equals dir and this
		/// is the pulse frame.
		/// </summary>
		public bool IsRepeatingDirectional(int dir, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			if (controllingPlayer.HasValue)
			{
				playerIndex = controllingPlayer.Value;
				int i = (int)playerIndex;		
				return (r_keys[i].maintainingDirection == dir && r_keys[i].triggerNewKeyPress);
			}
			else
			{
				return (IsRepeatingDirectional(dir, PlayerIndex.One, out playerIndex) ||
					IsRepeatingDirectional(dir, PlayerIndex.Two, out playerIndex) ||
					IsRepeatingDirectional(dir, PlayerIndex.Three, out playerIndex) ||
					IsRepeatingDirectional(dir, PlayerIndex.Four, out playerIndex));
			}
		}
		/// <summary>
		/// Right-stick counterpart of IsRepeatingDirectional, reading r_keysRight.
		/// </summary>
		public bool IsRepeatingDirectionalRight(int dir, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			if (controllingPlayer.HasValue)
			{
				playerIndex = controllingPlayer.Value;
				int i = (int)playerIndex;
				return (r_keysRight[i].maintainingDirection == dir && r_keysRight[i].triggerNewKeyPress);
			}
			else
			{
				return (IsRepeatingDirectionalRight(dir, PlayerIndex.One, out playerIndex) ||
					IsRepeatingDirectionalRight(dir, PlayerIndex.Two, out playerIndex) ||
					IsRepeatingDirectionalRight(dir, PlayerIndex.Three, out playerIndex) ||
					IsRepeatingDirectionalRight(dir, PlayerIndex.Four, out playerIndex));
			}
		}


		/// <summary>
		/// Helper for checking if a gamepad button is held down during this update.
		/// </summary>
		public bool IsButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			// Level test on the current frame only, so a held button reports true on every frame.
			if (controllingPlayer.HasValue)
			{
				playerIndex = controllingPlayer.Value;
				int i = (int)playerIndex;
			
				return CurrentGamePadStates[i].IsButtonDown(button);
			}
			else
			{
				return (IsButtonPress(button, PlayerIndex.One, out playerIndex) ||
					IsButtonPress(button, PlayerIndex.Two, out playerIndex) ||
					IsButtonPress(button, PlayerIndex.Three, out playerIndex) ||
					IsButtonPress(button, PlayerIndex.Four, out playerIndex));
			}
		}
	}

	/// <summary>
	/// Per-pad, per-stick auto-repeat state that Update writes and the IsRepeating queries read.
	/// Directions are the int DIRECTION constants, and times are in milliseconds.
	/// </summary>
	public struct repeatingKeys
	{
		public bool maintainingDirectional;
		public int maintainingTimer;
		public int maintainingDirection;
		public int timeTillRepeat;
		public bool triggerNewKeyPress;

		public repeatingKeys(int hola)
		{
			maintainingDirectional = false;
			maintainingTimer = 0;
			maintainingDirection = 0;
			// Starts the countdown at the initial delay, unlike a default-initialized struct,
			// which starts at 0.
			timeTillRepeat = KEYS.TIME_TILL_REPEAT;
			triggerNewKeyPress = false;
		}
	}
}
