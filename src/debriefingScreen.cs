/*
 * Popup shown after a level ends, showing SUCCESS or FAILURE over a scrolling cloud backdrop. In
 * each Draw, five counters count up toward the level's score, cascades, dinosaur deaths, humans
 * spawned and seconds taken. Space handles the flow: after a win it first snaps the counters to
 * their totals, then shows any screens queued in unlockedThings, and then exits and calls
 * Score.nextLevel. After a failure it exits and switches the music.
 */
namespace QuabeNix
{
    using System.Collections.Generic;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    internal class debriefingScreen : GameScreen
    {
        private Texture2D background;

        private Texture2D front;

        /// <summary>
        /// Three cloud textures; each of the clouds scrollers picks one of them at random.
        /// </summary>
        private Texture2D[] cloud = new Texture2D[3];

        private List<Scroller> clouds = new List<Scroller>();

        /// <summary>
        /// Shown values in order: level score, max cascades, dinosaurs killed, humans spawned and
        /// seconds, each rising toward its target in Score.
        /// </summary>
        private int[] counter = new int[5];

        private bool win = false;

        /// <summary>
        /// The win flag chooses both the music track here and the Space handling in HandleInput.
        /// </summary>
        public debriefingScreen(bool success)
        {
            IsPopup = true;
            this.win = success;
            if (win)
                MusicManager.playMusic(3, true);
            else
                MusicManager.playMusic(0, true);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new Microsoft.Xna.Framework.Content.ContentManager(ScreenManager.Game.Services, "Content");

            this.background = content.Load<Texture2D>("screens/debriefing/debriefing");
            this.front = content.Load<Texture2D>("screens/debriefing/debriefingfront");
            for (int i = 0; i < cloud.Length; i++)
                this.cloud[i] = content.Load<Texture2D>("screens/debriefing/cloud" + (i + 1));

            // Scatters 25 clouds over x 0–1279 and y 0–179, which is twice the screen width. Each
            // moves left at 1/3 to 4/3 units along x.
            for (int i = 0; i < 25; i++)
                this.clouds.Add(
                    new Scroller(
                        new Vector2(
                            Game1.NextRandom(1280),
                            Game1.NextRandom(180)),
                        -Vector2.UnitX / 3 * (Game1.NextRandom(4) + 1),
                        new Animation(
                            1,
                            1,
                            1,
                            1,
                            this.cloud[Game1.NextRandom(cloud.Length)])));

            base.LoadContent();
        }
        /// <summary>
        /// Clouds move on elapsed milliseconds, but the counters advance in Draw, so their speed
        /// follows the frame rate.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            foreach (Scroller s in this.clouds)
            {
                s.update(gameTime.ElapsedGameTime.Milliseconds);
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch batch = this.ScreenManager.SpriteBatch;
            // The score climbs by 5 while more than 5 short and then by 1, so it lands exactly;
            // e.g. a target of 12 shows 0, 5, 10, 11, 12.
            if (counter[0] < Score.levelScore - 5)
                counter[0] += 5;
            else if (counter[0] < Score.levelScore)
                counter[0] += 1;

            if (counter[1] < Score.maxCascades)
                counter[1] += 1;
            if (counter[2] < Score.getTotalDinoDeath())
                counter[2] += 1;
            if (counter[3] < Score.getTotalHumansSpawned())
                counter[3] += 1;
            if (counter[4] < (int)Score.time / 1000)
                counter[4] += 1;

            batch.Begin();

            batch.Draw(this.background, Vector2.Zero, Color.White);
            foreach (Scroller s in this.clouds)
            {
                batch.Draw(s.Anim.texture, s.Position, Color.White);
            }
            batch.Draw(this.front, Vector2.Zero, Color.White);
            // The title is centred on the 640-wide screen; the term multiplied by 0 adds nothing
            // to its y.
            batch.DrawString(ScreenManager.Font, win ? "SUCCESS!" : "FAILURE!", new Vector2((640 - ScreenManager.Font.MeasureString(win ? "SUCCESS!" : "FAILURE!").X)/2, 70 + ScreenManager.Font.MeasureString("HOLA").Y * 0), new Color(120, 0, 0), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            // Each row right-aligns its 0.8-scaled label to x=380 and left-aligns the value from
            // x=385. Rows are spaced by 0.8 times the font's line height.
            batch.DrawString(ScreenManager.Font, TEXT.DEBRIEFING[0], new Vector2(380 - (0.8f * ScreenManager.Font.MeasureString(TEXT.DEBRIEFING[0]).X), 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 0), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            batch.DrawString(ScreenManager.Font, "" + counter[0], new Vector2(385, 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 0), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);


            batch.DrawString(ScreenManager.Font, TEXT.DEBRIEFING[1], new Vector2(380 - (0.8f * ScreenManager.Font.MeasureString(TEXT.DEBRIEFING[1]).X), 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 1), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            batch.DrawString(ScreenManager.Font, "" + counter[1], new Vector2(385, 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 1), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);


            batch.DrawString(ScreenManager.Font, TEXT.DEBRIEFING[2], new Vector2(380 - (0.8f * ScreenManager.Font.MeasureString(TEXT.DEBRIEFING[2]).X), 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 2), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            batch.DrawString(ScreenManager.Font, "" + counter[2], new Vector2(385, 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 2), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);


            batch.DrawString(ScreenManager.Font, TEXT.DEBRIEFING[3], new Vector2(380 - (0.8f * ScreenManager.Font.MeasureString(TEXT.DEBRIEFING[3]).X), 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 3), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            batch.DrawString(ScreenManager.Font, "" + counter[3], new Vector2(385, 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 3), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);


            batch.DrawString(ScreenManager.Font, TEXT.DEBRIEFING[4], new Vector2(380 - (0.8f * ScreenManager.Font.MeasureString(TEXT.DEBRIEFING[4]).X), 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 4), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            // Seconds are shown as m:ss with a zero pad; e.g. 65 gives 1:05, and 75 gives 1:15.
            batch.DrawString(ScreenManager.Font, "" + counter[4] / 60+":"+(counter[4] % 60 < 10 ? "0" : "") + counter[4]%60, new Vector2(385, 100 + 0.8f * ScreenManager.Font.MeasureString("HOLA").Y * 4), new Color(120, 0, 0), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

            // Draws the green key alone, on the right, as the OK prompt.
            Drawing.drawSoftKey(batch, "OK", true);
            batch.End();
            base.Draw(gameTime);
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsNewKeyPress(Keys.Space))
            {
                // Only counter[0] is checked to tell whether the count-up has finished; a press
                // while it is still running fills all five counters.
                if(win){
                    if(counter[0] != Score.levelScore){
                        counter[0] = Score.levelScore;
                        counter[1] = Score.maxCascades;
                        counter[2] = Score.getTotalDinoDeath();
                        counter[3] = Score.getTotalHumansSpawned();
                        counter[4] = (int)Score.time / 1000;
                    }
                    else{
                        // The queued screens are shown first and the list cleared, while this
                        // screen stays open, so a later Space press proceeds to the next level.
                        if(ScreenManager.unlockedThings.Count > 0){
                            foreach(GameScreen g in ScreenManager.unlockedThings)
                                ScreenManager.AddScreen(g, ControllingPlayer);
                            ScreenManager.unlockedThings.Clear();
                        }else{
                            // Exits first, then nextLevel pushes the next PuyoScreen and saves.
                            ExitScreen();
                            Score.nextLevel();
                        }
                    }
                }else{
                    // After a failure no level is advanced and no progress is saved here; only the
                    // music changes.
                    ExitScreen();
                    MusicManager.playMusic(1, true);
                }
            }

            base.HandleInput(input);
        }
    }
}
