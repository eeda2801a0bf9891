/*
 * Runs the game as a guided tutorial on top of PuyoScreen. tutorialStep indexes
 * TEXT.TUTORIAL_TEXTS; on text steps the game is frozen, a text box is drawn over it and Space
 * advances, while on steps 3, 6, 8 and 10 the base game runs until a condition in Update moves to
 * the next step. Step 12 tears the tutorial down and starts a regular PuyoScreen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuabeNix
{
    class inGameTutorialScreen : PuyoScreen
    {
        int animTimer = 0;
        int frame = 0;
        Texture2D fondo;
        int tutorialStep=0;
        float leveltime = 0;

        public inGameTutorialScreen()
            : base(false)
        {
           
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            fondo = content.Load<Texture2D>("tutorialingame");
             
            base.LoadContent();
    
        }

        /// <summary>
        /// False only for the four play steps 3, 6, 8 and 10; every other step shows text.
        /// </summary>
        private bool textShowing()
        {
            if (tutorialStep == 3 || tutorialStep == 6 || tutorialStep == 8 || tutorialStep==10)
                return false;
            else
                return true;
        }
     
        public override void Initialize()
        {
            Score.tutorialViewed = true;
           
        }

        public override void HandleInput(InputState input)
        {
            // While text shows, input only advances the step, so the game ignores keys.
            if(textShowing())
            {
                if(input.IsNewKeyPress(Keys.Space))
                    tutorialStep++;
                
            }
            else
                base.HandleInput(input);
        }

        public override void Draw(GameTime gameTime)
        {
            // The game is drawn first, then the tutorial overlay in its own sprite batch on top.
            base.Draw(gameTime);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            drawTutorial(spriteBatch);
            spriteBatch.End();
        }

        public void drawTutorial(SpriteBatch sb)
        {
            if (textShowing())
            {
                sb.Draw(fondo, new Vector2(94, 71), Color.White);
                sb.DrawString(ScreenManager.Font, TEXT.TUTORIAL_TEXTS[tutorialStep], new Vector2(234, 150), Color.Yellow, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                // The prompt's scale is 0.5 plus cos(leveltime / 10) / 20, pulsing between 0.45
                // and 0.55.
                sb.DrawString(ScreenManager.Font, "PRESS Space TO CONTINUE", new Vector2(312, 251), Color.Yellow, 0, ScreenManager.Font.MeasureString("PRESS Space TO CONTINUE") / 2, 0.5f + (float)Math.Cos(leveltime / 10f) / 20, SpriteEffects.None, 0);
                switch (tutorialStep)
                {
                    case 2:
                        break;

                    case 5:
                        break;


                }
            }

        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // leveltime counts updates, not milliseconds; it drives the prompt pulse.
            leveltime++;
            animTimer += gameTime.ElapsedGameTime.Milliseconds;

            switch(tutorialStep)
            {
                case 3:
                    // Step 3 ends once Score.time passes 5000; step 6 once any enemy is active;
                    // step 8 once player or dino life leaves its starting value; step 10 once
                    // dinoLife is no longer 75.
                    if (Score.time > 5000)
                        tutorialStep++;
                    break;

                case 6:
                    //No movimiento del enemigo
                    foreach (Actor enem in ActorManager.enemies)
                    {
                        if (!enem.IsIdle)
                        {
                            tutorialStep = 7;
                        }
                            

                    }
                    break;

                case 8:
                    //No dano 
                    if (Score.playerLife != STATS.PLAYER_LIFE || Score.dinoLife != STATS.DINO_STARTING_LIVES)
                        tutorialStep++;
                    break;

                case 10:
                    //No eliminacion de dinosaurios
                    if (Score.dinoLife != 75)
                        tutorialStep++;
                    break;

                case 12:
                    //Sale del tutorial
                    ExitScreen();

                    // For levels whose LevelManager entry is 9 or 10, Score.time is set to 20000
                    // times the level, so SaveHighScores runs with that value before time is reset
                    // to 0.
                    if (LevelManager.level[Score.level] == 9 || LevelManager.level[Score.level] == 10)
                        Score.time = 20000 * Score.level;

                    ScreenManager.RemoveScreen(this);
                    Game1.SaveHighScores();
                    // A fresh PuyoScreen replaces this one, with time, both lives and all actors
                    // reset.
                    Game1.screenManager.AddScreen(new PuyoScreen(false), ControllingPlayer);
                    Score.time = 0;
                    Score.playerLife = STATS.PLAYER_LIFE;
                    Score.dinoLife = STATS.DINO_STARTING_LIVES;
                    ActorManager.clearAll();
                    break;




            }

            // Text steps skip the base update, freezing play, but both shake timers keep counting
            // down.
            if (!textShowing())
                base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            else
            {
                Board.update(gameTime.ElapsedGameTime.Milliseconds);
                P2Board.update(gameTime.ElapsedGameTime.Milliseconds);
            }
        }
    }
}
