/*
 * A popup that slides an achievement banner down from above, shows the achievement's name and
 * description from the TEXT tables, and slides back up when Space is pressed. Yoffset ties Update
 * and Draw together: Update moves it 20 px per update during transitions, and Draw adds it to
 * every drawn position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace QuabeNix {
	class newAchievementScreen : GameScreen {
		private Texture2D background;
		private int frame;
		/// <summary>
		/// Used as an index into TEXT.ACHIEVE_NAMES and TEXT.ACHIEVE_DESCRIP, so the constructor
		/// must pass a valid index; -1 would fail in Draw.
		/// </summary>
		private int achievement = -1;
		private int animTimer = 0;
		/// <summary>
		/// Starts 360 px above the resting position, which is the whole distance the transitions
		/// cover.
		/// </summary>
		int Yoffset = -360;

		public newAchievementScreen(int achieve) {
			// As a popup it does not mark lower screens as covered, although only the topmost
			// screen receives input.
			IsPopup = true;
			achievement = achieve;
		}

		public override void Draw(GameTime gameTime) {
			SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

			animTimer += gameTime.ElapsedRealTime.Milliseconds;

			if (animTimer > 30) {
				animTimer = 0;
				frame++;
			}

			spriteBatch.Begin();
			// Centres the background on (320, 180), shifted vertically by Yoffset.
			spriteBatch.Draw(background, new Vector2(320 - background.Width / 2, 180 - background.Height / 2 + Yoffset), Color.White);

			// The origin is half the measured string, so each line is centred horizontally on x
			// 320.
			spriteBatch.DrawString(ScreenManager.Font,
				"YOU HAVE EARNED A NEW ACHIEVEMENT!",
				new Vector2(320, 60 + Yoffset), new Color(0, 65, 71), 0f, ScreenManager.Font.MeasureString("YOU HAVE EARNED A NEW ACHIEVEMENT!") / 2, 0.5f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(ScreenManager.Font, TEXT.ACHIEVE_DESCRIP[achievement],
				new Vector2(320, 270 + Yoffset), new Color(0, 65, 71), 0f, ScreenManager.Font.MeasureString(TEXT.ACHIEVE_DESCRIP[achievement]) / 2, 0.5f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(ScreenManager.Font, TEXT.ACHIEVE_NAMES[achievement],
				new Vector2(320, 155 + Yoffset), Color.White, 0f, ScreenManager.Font.MeasureString(TEXT.ACHIEVE_NAMES[achievement]) / 2, 1f, SpriteEffects.None, 0f);
			spriteBatch.End();

			base.Draw(gameTime);
		}

		public override void LoadContent() {
			if (content == null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");
			background = content.Load<Texture2D>("screens/new character/newcharacter");
			base.LoadContent();
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			
			switch (ScreenState) {
				case ScreenState.TransitionOn:
					// 20 px per update: 18 updates take Yoffset from -360 to 0, which makes it
					// Active.
					Yoffset += 20;
					if (Yoffset >= 0)
						ScreenState = ScreenState.Active;
					break;
				case ScreenState.TransitionOff:
					Yoffset -= 20;
					// From 0, nineteen updates are needed: after 18 it is -360, which is not below
					// -360, and after 19 it is -380.
					if (Yoffset < -360) {
						ExitScreen();
					}
					break;
			}
			
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}

		public override void HandleInput(InputState input) {
			if (input.IsNewKeyPress(Keys.Space)) {
				// This can interrupt the slide-in, so the slide-out then starts from the current
				// Yoffset.
				ScreenState = ScreenState.TransitionOff;
			}
			base.HandleInput(input);
		}
	}
}
