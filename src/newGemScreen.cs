/*
 * A popup that announces an unlocked special stone. LoadContent picks the stone texture from gem.
 * Update slides the panel down from 360 pixels above into place and back up again. Draw advances
 * the stone animation on real elapsed time and shifts everything by Yoffset. A new Space press
 * unpauses the parent screen and starts the slide out, which ends in ExitScreen. LoadContent must
 * run before Draw, since Draw reads the textures and animation it sets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace QuabeNix
{
    class newGemScreen : GameScreen
    {
        Texture2D background;
        PuyoScreen parent;
        int frame;

        Texture2D ficha;
        Animation a_ficha;
        /// <summary>
        /// Stays -1 until the constructor sets it; it indexes TEXT.SPECIAL_GEMS and selects the
        /// texture in LoadContent.
        /// </summary>
        int gem = -1;

        int animTimer = 0;
        /// <summary>
        /// Vertical shift shared by every drawn element; -360 is both the start and the exit point
        /// of the slide.
        /// </summary>
        int Yoffset = -360;
        
        public newGemScreen(PuyoScreen _parent, int Gem)
        {
            IsPopup = true;
            parent = _parent;
            gem = Gem;
        }
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.SpriteBatch;
                 animTimer += gameTime.ElapsedRealTime.Milliseconds;
                 // Counting happens per Draw call, and the timer resets to 0 rather than carrying
                 // the remainder, so each frame lasts a little over 30 ms.
                 if (animTimer > 30)
                 {
                     animTimer = 0;
                     frame++;
                 }
            sb.Begin();

            sb.Draw(background, new Vector2(320 - background.Width / 2, 180 - background.Height / 2+Yoffset), Color.White);
            sb.DrawString(ScreenManager.Font, "YOU HAVE UNLOCKED A NEW STONE!", new Vector2(320, 60+Yoffset), new Color(0, 65, 71), 0, ScreenManager.Font.MeasureString("YOU HAVE UNLOCKED A NEW STONE!") / 2, 0.5f, SpriteEffects.None, 0);
            // Description sits at 270 plus Yoffset, so it is placed relative to the sliding panel
            // rather than fixed on screen.
            sb.DrawString(ScreenManager.Font, TEXT.SPECIAL_GEMS[gem], new Vector2(320, 270+Yoffset), new Color(0, 65, 71), 0, ScreenManager.Font.MeasureString(TEXT.SPECIAL_GEMS[gem]) / 2, 0.5f, SpriteEffects.None, 0);
            // Stone drawn at twice scale, so half its drawn size is the whole frame size.
            sb.Draw(a_ficha.texture, new Vector2(320 - a_ficha.getModuleWidth(), 180 - a_ficha.getModuleHeight() - 50 + Yoffset), a_ficha.getCurrentModuleRect(frame%a_ficha.count), Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0f);
                        
            sb.End();
            base.Draw(gameTime);
        }
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Gems 0, 1 and 2 map to the multi, flash and bomb textures.
            switch (gem)
            {
                case 0:
                    ficha = content.Load<Texture2D>("multi");
                    break;
                case 1:
                    ficha = content.Load<Texture2D>("flash");
                    break;
                case 2:
                    ficha = content.Load<Texture2D>("bomb");
                    break;
            }
            a_ficha = new Animation(9,7, 60, 30, ficha);
            background = content.Load<Texture2D>("screens/new character/newcharacter");
            base.LoadContent();
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            switch (ScreenState)
            {
                case ScreenState.TransitionOn:
                    // Moves 20 pixels per update, so the panel becomes active after 18 updates.
                    Yoffset += 20;
                    if (Yoffset >= 0)
                        ScreenState = ScreenState.Active;
                    break;
                case ScreenState.TransitionOff:
                    Yoffset -= 20;
                    // Leaving from 0, Yoffset reaches -360 after 18 updates, which is not yet
                    // below -360, so ExitScreen is called on the 19th update at -380.
                    if (Yoffset < -360)
                    {
                        ExitScreen();
                    }
                    break; 
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        /* method on input controls */
        public override void HandleInput(InputState input)
        {
            if (input.IsNewKeyPress(Keys.Space))
            {
                // The parent is unpaused at the key press, while this panel is still sliding away.
                parent.paused = false;
                ScreenState = ScreenState.TransitionOff;
            }
            base.HandleInput(input);
        }
    }
}
