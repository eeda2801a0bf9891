/*
 * Shows a purchase prompt: a background image centred on (320, 180) with yellow text anchored at
 * the same point, drawn in one SpriteBatch pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    class purchaseScreen : GameScreen
    {
        GameScreen parent;
        Texture2D buyBackground;
        #region ContentManagers

        public override void LoadContent()
        {
            // Reuses a content manager that is already set; otherwise makes one tied to the game's
            // services and the Content root.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            buyBackground = content.Load<Texture2D>("trialexpire");
            base.LoadContent();
        }
        #endregion


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            // Subtracting half the size centres the image: a 200 by 100 texture is drawn at (220,
            // 130).
            spriteBatch.Draw(buyBackground, new Vector2(320 - buyBackground.Width / 2,
                180 - buyBackground.Height / 2), Color.White);
            
                Drawing.drawAnchoredText(spriteBatch, ScreenManager.Font, "You have completed the web demo\n" +
                    "Get the full game on xbox or psp\n" +
                    "tHE FULL VERSION INCLUDES 60 LEVELS,\n" +
                    "36 UNITS, PLAYING AS DINOSAURS OR\n" +
                    "CAVEMEN, 12 MINIGAMES and more.\n" +
                    "tHANKS FOR YOUR SUPPORT!", new Vector2(320, 180), Color.Yellow, (float)0.8, 4);
            spriteBatch.End();
            
            base.Draw(gameTime);
        }
    }
}
