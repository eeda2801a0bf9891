/*
 * Shows the campaign-complete popup: looping music, scrolling clouds between two background
 * layers, a success message, an animated human and, above level 50, a dino, with explosions
 * spawned at random spots. Pressing Escape first shows any queued unlock screens; a press when
 * none are queued resets state after the dino campaign, advances to the next level and closes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuabeNix
{
    class congratulationScreen : GameScreen
    {
        Texture2D human, dino;
        Animation a_human, a_dino;
        Texture2D background, front;

        int animframe = 0;
        int animTimer = 0;
        /// <summary>
        /// Countdown to the next explosion: the first comes after 2000 ms, later ones every 1000
        /// ms.
        /// </summary>
        int explosiontimer = 2000;
        Texture2D[] cloud = new Texture2D[3];
        List<Scroller> clouds = new List<Scroller>();

        int[] counter = new int[5];

        public congratulationScreen( )
        {
            IsPopup = true;
            MusicManager.playMusic(3, true);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            //load the background
            background = content.Load<Texture2D>("screens/debriefing/debriefing");
            front = content.Load<Texture2D>("screens/debriefing/debriefingfront");
           
            for(int i=0;i<cloud.Length;i++)
                cloud[i]=content.Load<Texture2D>("screens/debriefing/cloud"+(i+1));  
    
            // Twenty-five clouds start at a random x below 1280 and y below 180 with a leftward
            // velocity of a third of NextRandom(4) + 1 and one of the three cloud textures.
            for (int i = 0; i < 25; i++)
                clouds.Add(new Scroller(new Vector2(Game1.NextRandom(1280), Game1.NextRandom(180)), -Vector2.UnitX / 3 * (Game1.NextRandom(4) + 1), new Animation(1, 1, 1, 1, cloud[Game1.NextRandom(cloud.Length)])));

            
            human = content.Load<Texture2D>("h18attack");
            // Both attack animations use row 17 of their tables, matching the h18attack and
            // dino18attack textures.
            a_human = new Animation(ANIMATION.HUMAN_ATTACK_ANIM[17,0], ANIMATION.HUMAN_ATTACK_ANIM[17, 1],
                ANIMATION.HUMAN_ATTACK_ANIM[17, 2], ANIMATION.HUMAN_ATTACK_ANIM[17, 3], human);

            dino = content.Load<Texture2D>("dino18attack");
            a_dino = new Animation(ANIMATION.DINO_ATTACK_ANIM[17, 0], ANIMATION.DINO_ATTACK_ANIM[17, 1],
                ANIMATION.DINO_ATTACK_ANIM[17, 2], ANIMATION.DINO_ATTACK_ANIM[17, 3],dino);
            base.LoadContent();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            foreach (Scroller c in clouds)
                c.update(gameTime.ElapsedGameTime.Milliseconds);


            explosiontimer -= gameTime.ElapsedGameTime.Milliseconds;
            animTimer += gameTime.ElapsedGameTime.Milliseconds;

            // Frames step once more than 30 ms has built up; the counter resets to 0, so leftover
            // time is dropped.
            if (animTimer > 30)
            {
                animTimer=0;
                animframe++;
        
            }

            if (explosiontimer < 0)
            {
                explosiontimer=1000;
                // Each explosion starts at a random point within 640 by 180 with an upward (0,
                // -100) vector.
                ActorManager.explosion(new Vector2(Game1.NextRandom(640), Game1.NextRandom(180)), new Vector2(0, -100), 100, 5);
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;


            spriteBatch.Begin();

            // Draw order layers the background, then the clouds, then the front image over them.
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            foreach (Scroller s in clouds)
                spriteBatch.Draw(s.Anim.texture, s.Position,Color.White);
            
            spriteBatch.Draw(front, Vector2.Zero, Color.White);
           
         
            // draw the text
            spriteBatch.DrawString(ScreenManager.Font, "SUCCESS!", new Vector2(320 - ScreenManager.Font.MeasureString("SUCCESS!").X * 1.5f / 2, 140 + ScreenManager.Font.MeasureString("HOLA").Y * (0)), new Color(120, 0, 0), 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
            // The message picks the human text when Score.level is under 50, otherwise the dino
            // text, and is centred on x 320 from its measured width.
            spriteBatch.DrawString(ScreenManager.Font, Score.level<50?"yOU Finished the\nhuman campaing!":"yOU Finished the\ndino campaing!", new Vector2(320 - ScreenManager.Font.MeasureString(Score.level < 50 ? "yOU Finished the\nhuman campaing!" : "yOU Finished the\ndino campaing!").X / 2, 200 + ScreenManager.Font.MeasureString("HOLA").Y), new Color(120, 0, 0), 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
            // Frames loop via animframe modulo the frame count; the origin is the frame's bottom
            // centre, so at scale 1.5 the figure stands on y 333.
            spriteBatch.Draw(human, new Vector2(160,333),a_human.getCurrentModuleRect(animframe%a_human.count),Color.White,0,new Vector2(a_human.getModuleWidth()/2,a_human.getModuleHeight()),1.5f,SpriteEffects.None,0);
            if (Score.level > 50)
                spriteBatch.Draw(dino, new Vector2(480, 333), a_dino.getCurrentModuleRect(animframe % a_dino.count), Color.White, 0, new Vector2(a_dino.getModuleWidth() / 2, a_dino.getModuleHeight()), 1.5f, SpriteEffects.None, 0);

            //Soft key

            if (ScreenManager.focusScreen == this)
                Drawing.drawSoftKey(spriteBatch, "OK", true);

            spriteBatch.End();
            base.Draw(gameTime);
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsNewKeyPress(Keys.Escape))
            {
                //Draw unlocked 



                if (ScreenManager.unlockedThings.Count > 0)
                {
                    // Queued unlock screens are pushed and the list cleared; this screen stays
                    // open, so the next Escape continues with the level change.
                    foreach (GameScreen gs in ScreenManager.unlockedThings)
                        ScreenManager.AddScreen(gs, ControllingPlayer);

                    ScreenManager.unlockedThings.Clear();
                }



                else
                {
                    if (Score.level > 50)
                    {
                        // A level above 50 means the dino campaign is done: progress restarts with
                        // humans at the next difficulty, achievements 12, 1 and, at difficulty 2,
                        // 13 are granted once each, and the result is saved.
                        Score.level = 0;
                        Score.normalLevelCounter = 0;
                        PuyoScreen.PLAY_AS_DINOS = false;

                        Score.difficulty += 1;

                        if (!Score.Achievement[12])
                        {
                            Score.Achievement[12] = true;
                            // New achievements are queued in unlockedThings rather than shown
                            // here.
                            Game1.screenManager.unlockedThings.Add(new newAchievementScreen(12));
                        }

                        if (Score.difficulty == 2)
                            if (!Score.Achievement[13])
                            {
                                Score.Achievement[13] = true;
                                Game1.screenManager.unlockedThings.Add(new newAchievementScreen(13));
                            }

                        if (!Score.Achievement[1])
                        {
                            Score.Achievement[1] = true;
                            Game1.screenManager.unlockedThings.Add(new newAchievementScreen(1));
                        }


                        Game1.SaveHighScores();
                    }

                    // Score.nextLevel runs on every exit, including after the reset above.
                    Score.nextLevel();
                    ExitScreen();
                
                }

            }


            base.HandleInput(input);
        }
    }
}
