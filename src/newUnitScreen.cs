/*
 * A popup that announces an unlocked caveman. LoadContent loads the unit's walk sheet by its
 * one-based name, along with the stone sheet. Draw shows the walk cycle above a row of stones
 * tinted with the unit's color. The panel slides in and out on Yoffset in steps of 20. A new Space
 * press starts the slide out, and ExitScreen is called once Yoffset drops below -360. _unit
 * indexes several tables, so it must be valid in all of them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace QuabeNix
{
    class newUnitScreen : GameScreen
    {
        Texture2D background;
        Texture2D unitTex;
        Animation unitAnim;
        int frame;

        Texture2D ficha;
        Animation a_ficha;
        int _unit = -1;

        int animTimer = 0;
        int Yoffset = -360;
        
        public newUnitScreen(int unit)
        {
            IsPopup = true;
            _unit = unit;
        }
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.SpriteBatch;
            animTimer += gameTime.ElapsedRealTime.Milliseconds;
            if (animTimer > 30)
            {
                animTimer = 0;
                frame++;
            }
            sb.Begin();
            // The background is centred on the point 320, 180 and moves by Yoffset with the rest
            // of the panel.
            sb.Draw(background, new Vector2(320 - background.Width / 2, 180 - background.Height / 2 + Yoffset), Color.White);
            sb.DrawString(ScreenManager.Font, "YOU HAVE UNLOCKED A NEW CAVEMAN!", new Vector2(320, 60 + Yoffset), new Color(0, 65, 71), 0, ScreenManager.Font.MeasureString("YOU HAVE UNLOCKED A NEW CAVEMAN!") / 2, 0.5f, SpriteEffects.None, 0);
            sb.DrawString(ScreenManager.Font, TEXT.HUMAN_DESCRIP[_unit], new Vector2(320, 270 + Yoffset), new Color(0, 65, 71), 0, ScreenManager.Font.MeasureString(TEXT.HUMAN_DESCRIP[_unit]) / 2, 0.5f, SpriteEffects.None, 0);
            // The walking figure is centred horizontally and raised 25 pixels above that centre
            // point.
            sb.Draw(unitAnim.texture, new Vector2(320 - unitAnim.getModuleWidth() / 2, 180 - unitAnim.getModuleHeight() / 2 - 25+Yoffset), unitAnim.getCurrentModuleRect(frame%unitAnim.count), Color.White);
            // The stone count grows with difficulty: a break point of 3 at difficulty 1 gives 4
            // stones.
            int mult = COLORS.COLOR_BREAK_POINT[_unit] + Score.difficulty;
            for (int i = 0; i < mult; i++)
                sb.Draw(ficha, new Vector2(320 - 13 * mult + 25 * i, 205 + Yoffset), a_ficha.getCurrentModuleRect(frame % a_ficha.count), COLORS.COLORLIST[_unit]);
            sb.End();
            base.Draw(gameTime);
        }
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            ficha = content.Load<Texture2D>("ficha");
            a_ficha = new Animation(9,7, 60, 30, ficha);
            background = content.Load<Texture2D>("screens/new character/newcharacter");
            // Walk texture names are one-based, e.g. unit 0 loads H1walk.
            unitTex = content.Load<Texture2D>("H" + (_unit + 1) + "walk");
            // The four walk animation values come from this unit's row of the table, passed in
            // table order.
            unitAnim = new Animation(ANIMATION.HUMAN_WALK_ANIM[_unit, 0], ANIMATION.HUMAN_WALK_ANIM[_unit, 1], ANIMATION.HUMAN_WALK_ANIM[_unit, 2], ANIMATION.HUMAN_WALK_ANIM[_unit, 3], unitTex);
            base.LoadContent();
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            switch (ScreenState)
            {
                case ScreenState.TransitionOn:
                    // Moves 20 pixels per update, so from -360 it becomes active after 18 updates,
                    // at 0.
                    Yoffset += 20;
                    if (Yoffset >= 0)
                        ScreenState = ScreenState.Active;
                    break;
                case ScreenState.TransitionOff:
                    Yoffset -= 20;
                    // From 0, Yoffset reaches -360 on the 18th update, which is not below -360, so
                    // the screen exits on the 19th update at -380.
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
                // Only the slide out starts here; no other screen's state is touched.
                ScreenState = ScreenState.TransitionOff;
            }
            base.HandleInput(input);
        }
    }
}
