/*
 * A countdown card shown before a level. It draws a centered background, the text "Starting Level
 * N in" with N one more than Score.normalLevelCounter, and the whole seconds left. The screen
 * exits itself after 3000 ms of Update time, or sooner when Space is pressed.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace QuabeNix
{
    class newLevelScreen : GameScreen
    {
        #region Properties

        Texture2D fondo;
        /// <summary>
        /// The field initializer and the constructor both set 3000, so the countdown always starts
        /// at three seconds.
        /// </summary>
        float levelTime = 3000;

        #endregion
        #region Constructors
        public newLevelScreen()
        {
            levelTime = 3000;
        }
        #endregion

        #region Loading

        /// <summary>
        /// Loads content when this screen gets activated
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            
            fondo = content.Load<Texture2D>("starting");            
            base.LoadContent();
        }
        /// <summary>
        /// handles input
        /// </summary>
        /// <param name="input">current input</param>
        public override void HandleInput(InputState input)
        {
            if(input.IsNewKeyPress(Keys.Space))
            {
                ExitScreen();
            }
            base.HandleInput(input);
        }
        #endregion
        #region Methods

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // ElapsedGameTime.Milliseconds is the whole-millisecond component of the span, so a
            // 16.7 ms frame subtracts 16.
            levelTime -= gameTime.ElapsedGameTime.Milliseconds;
            // The test is strictly below zero. Once there, every later Update calls ExitScreen
            // again, which, with a nonzero off time, only sets IsExiting once more.
            if (levelTime < 0) ExitScreen();
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.SpriteBatch;

            sb.Begin();
            // The background is centered with (640 - width) / 2 and (360 - height) / 2, using the
            // same image as ConfirmationScreen.
            sb.Draw(fondo, new Vector2((SCREEN.WIDTH - fondo.Width) / 2, (SCREEN.HEIGHT - fondo.Height) / 2), Color.White);
            Drawing.drawAnchoredText(sb, ScreenManager.Font, TEXT.NEWLEVEL1 + (Score.normalLevelCounter+1), new Vector2(SCREEN.HALFWIDTH, SCREEN.HALFHEIGHT-7), Color.Yellow,0.7f);
            Drawing.drawAnchoredText(sb, ScreenManager.Font, TEXT.NEWLEVEL2, new Vector2(SCREEN.HALFWIDTH, SCREEN.HALFHEIGHT + 12), Color.Yellow,0.7f);
            // The shown seconds are (int)(levelTime / 1000 + 1). For example, 2984 ms shows 3,
            // 1500 ms shows 2 and 500 ms shows 1. The x position is the center plus the measured
            // width of "in".
            Drawing.drawAnchoredText(sb, ScreenManager.Font, "" + (int)(levelTime / 1000 + 1), new Vector2(SCREEN.HALFWIDTH + ScreenManager.Font.MeasureString(TEXT.NEWLEVEL2).X, SCREEN.HALFHEIGHT + 12), Color.White,0.7f);
            sb.End();
            base.Draw(gameTime);
        }

        #endregion

    }
}
