using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace QuabeNix {
	public class ScreenManager : Microsoft.Xna.Framework.DrawableGameComponent {
		#region Fields

		public MusicManager mManager;
		/// <summary>
		/// Shared by every manager instance; entries are never removed here, so idle rumbles stay
		/// listed and keep getting updated.
		/// </summary>
		static List<Rumble> rumbles = new List<Rumble>();//a bit icky...but it works
		public static SignedInGamer gamer = null;
		public static GameScreen focusScreen;

		List<GameScreen> screens = new List<GameScreen>();
		List<GameScreen> screensToUpdate = new List<GameScreen>();
		InputState input = new InputState();
		SpriteBatch spriteBatch;
		SpriteFont font;
		SpriteFont impactFont;
		public SpriteFont buttonFont;
		public RenderTarget2D renderTarget;
		public Texture2D unprocessedScene;
		bool isInitialized;
		bool traceEnabled;
		public List<GameScreen> unlockedThings = new List<GameScreen>();
		#endregion

		#region Properties

		/// <summary>
		/// A default SpriteBatch shared by all the screens. This saves
		/// each screen having to bother creating their own local instance.
		/// </summary>
		public SpriteBatch SpriteBatch {
			get { return spriteBatch; }
		}


		/// <summary>
		/// A default font shared by all the screens. This saves
		/// each screen having to bother loading their own local copy.
		/// </summary>
		public SpriteFont Font {
			get { return font; }
		}

		public SpriteFont ImpactFont {
			get { return impactFont; }
			set { impactFont = value; }
		}

		/// <summary>
		/// If true, the manager prints out a list of all the screens
		/// each time it is updated. This can be useful for making sure
		/// everything is being added and removed at the right times.
		/// </summary>
		public bool TraceEnabled {
			get { return traceEnabled; }
			set { traceEnabled = value; }
		}

		#endregion

		/// <summary>
		/// Constructs a new screen manager component.
		/// </summary>
		public ScreenManager(Game game)
			: base(game) {
		}

		/// <summary>
		/// Returns the first screen's player in list order, the bottom-most screen, or null when
		/// none is set.
		/// </summary>
		public PlayerIndex? getControllingPlayer() {
			foreach (GameScreen screen in screens) {
				if (screen.ControllingPlayer != null)
				return screen.ControllingPlayer;
			}
			return null;
		}
		#region Initialization

		/// <summary>
		/// Initializes the screen manager component.
		/// </summary>
		public override void Initialize() {
			base.Initialize();
			isInitialized = true;
		}


		/// <summary>
		/// Load your graphics content.
		/// </summary>
		protected override void LoadContent() {
			// Load content belonging to the screen manager.
			ContentManager content = Game.Content;
			MusicManager.engine = new AudioEngine("Content/audio.xgs");
			mManager = new MusicManager(content);
			
			spriteBatch = new SpriteBatch(GraphicsDevice);
			font = content.Load<SpriteFont>("font2");

			// Tell each of the screens to load their content.
			foreach (GameScreen screen in screens) {
				screen.LoadContent();
			}
		}


		/// <summary>
		/// Unload your graphics content.
		/// </summary>
		protected override void UnloadContent() {
			// Tell each of the screens to unload their content.
			foreach (GameScreen screen in screens) {
				screen.UnloadContent();
			}
		}

		#endregion

		#region Update and Draw
		
		public override void Update(GameTime gameTime) {
			// Read the keyboard and gamepad.
			input.Update(gameTime);

		

			// Rumbles and ActorManager advance even when the game window is inactive.
			foreach (Rumble rumble in rumbles)
				rumble.update(gameTime.ElapsedGameTime.Milliseconds);


			// Make a copy of the master screen list, to avoid confusion if
			// the process of updating one screen adds or removes others.
			screensToUpdate.Clear();

			// Walked from the end, so the topmost screen gets input and focus first.
			foreach (GameScreen screen in screens)
				screensToUpdate.Add(screen);

			// An inactive window means no screen gets input or an update this frame.
			bool otherScreenHasFocus = !Game.IsActive;
			bool coveredByOtherScreen = false;
			// ActorManager updates once per frame, whatever screens are shown.
			ActorManager.update(gameTime.ElapsedGameTime.Milliseconds);
			// Loop as long as there are screens waiting to be updated.
			while (screensToUpdate.Count > 0) {

				// Pop the topmost screen off the waiting list.
				GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

				screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

				if ((screen.ScreenState == ScreenState.TransitionOff) ||
					 (screen.ScreenState == ScreenState.TransitionOn) ||
					 (screen.ScreenState == ScreenState.Active)) {
					// Update the screen.
					if (!screen.isInitialized) {
						// Screens initialize lazily on their first update, not when added.
						screen.Initialize();
					}

					// Only the topmost active screen gets input and Update; lower screens are
					// skipped, so popups freeze the screens below them.
					if (!otherScreenHasFocus) {
						screen.HandleInput(input);
						// A paused screen still takes input and focus, so it can unpause itself.
						if (!screen.paused)
							screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

						otherScreenHasFocus = true;
						focusScreen = screen;
					}
					// If this is a popup, don't pass focus through to lower screens.
					if (!screen.IsPopup)
						coveredByOtherScreen = true;
				}
			}
			// Print debug trace?
			if (traceEnabled)
				TraceScreens();
		}


		/// <summary>
		/// Prints a list of all the screens, for debugging.
		/// </summary>
		void TraceScreens() {
			List<string> screenNames = new List<string>();

			foreach (GameScreen screen in screens)
				screenNames.Add(screen.GetType().Name);

			Debug.WriteLine(string.Join(", ", screenNames.ToArray()));
		}


		/// <summary>
		/// Draws all the screens.
		/// </summary>
		public override void Draw(GameTime gameTime) {

			// Bottom to top order, so later screens draw over earlier ones.
			foreach (GameScreen screen in screens) {
				if (screen.ScreenState == ScreenState.Hidden)
					continue;

				screen.Draw(gameTime);
			}
		}


		#endregion

		#region Public Methods

		/// <summary>
		/// Adds a new screen to the screen manager.
		/// </summary>
		public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer) {
			screen.ControllingPlayer = controllingPlayer;
			screen.ScreenManager = this;
			screen.IsExiting = false;

			// Before Initialize, LoadContent for pending screens happens in this manager's
			// LoadContent.
			if (isInitialized) {
				screen.LoadContent();
			}

			screens.Add(screen);
		}


		/// <summary>
		/// Removes a screen from the screen manager. You should normally
		/// use GameScreen.ExitScreen instead of calling this directly, so
		/// the screen can gradually transition off rather than just being
		/// instantly removed.
		/// </summary>
		public void RemoveScreen(GameScreen screen) {
			if (isInitialized) {
				screen.UnloadContent();
			}

			screens.Remove(screen);
			// Removing from screensToUpdate too stops a screen closed mid-update from being
			// updated later in the same frame.
			screensToUpdate.Remove(screen);
		}


		/// <summary>
		/// Expose an array holding all the screens. We return a copy rather
		/// than the real master list, because screens should only ever be added
		/// or removed using the AddScreen and RemoveScreen methods.
		/// </summary>
		public GameScreen[] GetScreens() {
			return screens.ToArray();
		}


		/// <summary>
		/// Opens and closes a batch without drawing, so alpha has no effect.
		/// </summary>
		public void FadeBackBufferToBlack(int alpha) {
			spriteBatch.Begin();
			spriteBatch.End();
		}


		#endregion
	}
}
