/*
 * Shows a full-screen end-of-demo message: a background image with yellow text drawn over it, both
 * placed around the point (320,180). The screen closes itself when Space is pressed. Content is
 * loaded through the screen's own content manager. The drawing and input overrides then call on to
 * the base GameScreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
namespace QuabeNix
{
    class featureNotAvailableScreen:GameScreen
    {
        GameScreen parent;
        Texture2D buyBackground;
        public override void LoadContent()
        {
            // A content manager is created only when none exists yet, so loading again reuses the
            // one already held.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            buyBackground = content.Load<Texture2D>("trialexpire");
            base.LoadContent();
        }
        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            byte fade = TransitionAlpha;

            spriteBatch.Begin();
            
                // Subtracting half the image size centres the image on (320,180). For example, a
                // 400x200 image is drawn at (120,80).
                spriteBatch.Draw(buyBackground, new Vector2(320 - buyBackground.Width/2, 180 - buyBackground.Height/2), Color.White);
                // The text is anchored at the same point the image is centred on, so the message
                // sits over the background.
                Drawing.drawAnchoredText(spriteBatch, ScreenManager.Font, "You have completed the web demo\nGet the full game on xbox or psp\ntHE FULL VERSION INCLUDES 60 LEVELS,\n36 UNITS, PLAYING AS DINOSAURS OR\nCAVEMEN, 12 MINIGAMES and more.\ntHANKS FOR YOUR SUPPORT!", new Vector2(320,180), Color.Yellow, 0.8f, 4);
            
            spriteBatch.End();

            base.Draw(gameTime);
        }
        public override void HandleInput(InputState input)
        {
            if (input.IsNewKeyPress(Keys.Space))
                ExitScreen();
            base.HandleInput(input);
        }
    }
}
