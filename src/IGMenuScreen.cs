/*
 * Shows the in-game pause menu as a popup over a paused parent screen. The panel slides open by
 * growing Yoffset during TransitionOn, waits for input while Active, and slides shut during
 * TransitionOff, after which the parent is unpaused and the menu removed. Each update the selected
 * item's scale eases toward 0.6 and the others toward 0.5, with a sine pulse added when drawn.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuabeNix
{
    class IGMenuScreen : GameScreen
    {
        Texture2D background;
        Texture2D bottom;
        GameScreen parent;
        /// <summary>
        /// Current draw scale per menu item, one entry per IGMENU.ITEMS entry.
        /// </summary>
        float[] sizes= new float[IGMENU.ITEMS.Length];
        /// <summary>
        /// Number of background rows currently revealed; it also places the bottom strip.
        /// </summary>
        int Yoffset=90;
        int curItem = 0;
        float pulsePhase = 0;

        public IGMenuScreen(GameScreen _parent)
        {
            IsPopup = true;
            parent = _parent;
            // The parent stays paused until the closing slide finishes in Update; both boards stop
            // shaking so they stay still behind the menu.
            parent.paused = true;
            sizes[0] = 0.6f;
            Board.stopShake();
            P2Board.stopShake();
        
            for (int i = 1; i < sizes.Length; i++)
            {
                sizes[i] = 0.5f;
            }
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            background = content.Load<Texture2D>("pause1");       
            bottom = content.Load<Texture2D>("pause2");       
            base.LoadContent();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The selected item's pulse wraps at 2π.
            pulsePhase += .1f;
            if (pulsePhase > MathHelper.TwoPi)
                pulsePhase = 0;

            //Size the items
            for (int i = 0; i < sizes.Length; i++)
            {
                if (curItem == i)
                {
                    // Scales move 0.01 per update, so an item goes from 0.5 to 0.6 in about ten
                    // updates.
                    if (sizes[i] < 0.6)
                        sizes[i]+=0.01f;
                        
                }
                else
                    if(sizes[i]>0.5)
                    sizes[i]-=0.01f;

                
            }

            switch (ScreenState)
            {
                //Show menu

                case ScreenState.TransitionOn:
                    Yoffset += 10;
                    // The panel counts as open once Yoffset exceeds the background height minus
                    // 45.
                    if (Yoffset + 45 > background.Height)
                        ScreenState=ScreenState.Active;
                    break;


                case ScreenState.TransitionOff:
                    Yoffset -= 10;
                    // Closing ends once Yoffset drops below 180 minus half the background height,
                    // minus 45; only then is the parent resumed.
                    if (Yoffset + 45 < 180 - background.Height / 2)
                    {
                        parent.paused = false;
                        ExitScreen();

                    }
                    break;
            }
            
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;


            spriteBatch.Begin();

            // Only the top Yoffset rows of the background are drawn, centred on (320, 180); the
            // bottom strip is centred on that reveal edge.
            spriteBatch.Draw(background, new Vector2(320 - background.Width / 2, 180 - background.Height / 2), new Rectangle(0, 0, background.Width, Yoffset), Color.White);
            spriteBatch.Draw(bottom, new Vector2(320 - background.Width / 2, 180 - background.Height / 2 + Yoffset - bottom.Height / 2), Color.White);

            if (ScreenState == ScreenState.Active)
            {
                Drawing.drawAnchoredText(spriteBatch, ScreenManager.Font, "PAUSE", new Vector2(320, 90), Color.White, 1, 4);
                for (int i = 0; i < IGMENU.ITEMS.Count(); i++)
                {
                    // Items stack from 217 minus half of (items + 1) line heights, one line apart;
                    // with a 20-pixel line and three items they sit at 177, 197 and 217. Item 2 is
                    // grey unless the parent's type name is QuabeNix.PuyoScreen, and the selected
                    // one pulses between 0.15 smaller and 0.05 larger than its eased size.
                    Drawing.drawAnchoredText(spriteBatch, ScreenManager.Font, IGMENU.ITEMS[i], new Vector2(320, (217 - ScreenManager.Font.MeasureString("HOLA").Y * (1 + IGMENU.ITEMS.Length) / 2 + ScreenManager.Font.MeasureString("HOLA").Y * i)), parent.ToString() != "QuabeNix.PuyoScreen" && i == 2 ? Color.DarkGray : curItem == i ? Color.Yellow : Color.White, sizes[i] + (curItem == i ? (float)((Math.Sin(pulsePhase) / 10 - 0.05f)) : 0), 4);
                }
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        public override void HandleInput(InputState input)
        {
            if (ScreenState == ScreenState.Active)
            {
                if (input.IsNewKeyPress(Keys.Down))
                {
                    // Moving the selection restarts the pulse and wraps past either end of the
                    // list.
                    pulsePhase = 0;
                    curItem++;
                    if (curItem >= IGMENU.ITEMS.Count())
                    {
                        curItem = 0;
                    }
                }

                if (input.IsNewKeyPress(Keys.Up))
                {
                    pulsePhase = 0;
                    curItem--;
                    if (curItem < 0)
                    {
                        curItem = IGMENU.ITEMS.Count() - 1;
                    }
                }

                if (input.IsNewKeyPress(Keys.Escape))
                {
                    ScreenState = ScreenState.TransitionOff;
                }


                if (input.IsNewKeyPress(Keys.Space))
                {
                    // Space on item 0 closes the menu; item 1 opens a close confirmation over this
                    // menu and the parent; other items do nothing here.
                    switch (curItem)
                    {
                        case 0: //continue

                            ScreenState = ScreenState.TransitionOff;
                            break;
               

                        case 1: //Exit

                            ScreenManager.AddScreen(new ConfirmationScreen(this, parent, CONFIRMATION_TYPE.CLOSE),ControllingPlayer);
                            break;

                    }

                }


                base.HandleInput(input);
            }
        }

    }
}
