/*
 * Drives the game through the test harness past the end of a level and checks the screens and
 * static Score state that follow. EndLevel starts from Harness.Start, sets Score.level and
 * Score.normalLevelCounter, and pushes a PuyoScreen. EndCurrentLevel then closes the intro with
 * Space and forces the outcome, and runs frames until a debriefingScreen is on top. Each test then
 * presses keys on whatever Harness.Top returns and checks screen types and Score fields, or calls
 * Score.nextLevel directly. Score is shared static state, so every test opens with Harness.Start,
 * directly or through EndLevel.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using QuabeNix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What follows a level: results, unlocks, the next level and the demo's end.
    /// </summary>
    public class ResultsTests
    {
        /// <summary>
        /// Hands the input that Harness.Press builds for the key straight to the top screen's
        /// HandleInput, without running a frame.
        /// </summary>
        static void Press(Keys key)
        {
            Harness.Top().HandleInput(Harness.Press(key));
        }

        /// <summary>
        /// Plays the given level of the list, counted as the given normal level, to its end.
        /// </summary>
        static void EndLevel(int level, int normalLevel, bool won)
        {
            Harness.Start();
            Score.level = level;
            Score.normalLevelCounter = normalLevel;
            Game1.screenManager.AddScreen(new PuyoScreen(false), null);
            EndCurrentLevel(won);
        }

        /// <summary>
        /// Closes the intro of the level that is open, and ends the level.
        /// </summary>
        static void EndCurrentLevel(bool won)
        {
            // One frame runs before Space so the newly added level screen has been updated once
            // when the press reaches it.
            Harness.Frames(1);
            Press(Keys.Space);
            // The level score is fixed at 120, which is the value the results counter must reach
            // and what leaving adds to Score.score.
            Score.levelScore = 120;
            // A win is forced by setting dinoLife to 0 and a loss by setting playerLife below
            // zero; the game's own frames must notice it and bring up the debriefing.
            if (won)
                Score.dinoLife = 0;
            else
                Score.playerLife = -1;
            Harness.FramesUntil(() => Harness.Top() is debriefingScreen);
        }

        static int[] Counters()
        {
            // Reads the top screen's non-public "counter" array through Harness.Field.
            return Harness.Field<int[]>(Harness.Top(), "counter");
        }

        [Fact]
        public void WonLevelShowsItsResultsAndUnlocksThenOpensTheNextLevel()
        {
            EndLevel(1, 1, true);
            // After three frames the first counter has started rising but is still below 120;
            // Space then jumps it straight to 120.
            Harness.Frames(3);
            Assert.InRange(Counters()[0], 1, 119);
            Press(Keys.Space);
            Assert.Equal(120, Counters()[0]);

            // A newUnitScreen must reach Active before it takes the Space that closes it.
            Press(Keys.Space);
            newUnitScreen unit = Assert.IsType<newUnitScreen>(Harness.Top());
            Harness.FramesUntil(() => unit.ScreenState == ScreenState.Active);
            Press(Keys.Space);
            Harness.FramesUntil(() => Harness.Top() is debriefingScreen);
            Assert.Equal(5, Score.maxColors);

            // Score is set to 1000 just before leaving so the sum is plain: 1000 + 120 = 1120.
            Score.score = 1000;
            Press(Keys.Space);
            Harness.Frames(1);
            Assert.IsType<newLevelScreen>(Harness.Top());
            Assert.Equal(2, Score.level);
            Assert.Equal(2, Score.normalLevelCounter);
            Assert.Equal(1120, Score.score);
            Assert.Equal(150, Score.playerLife);
            // 150 * 1.02 * 1.02 = 156.06, which the cast truncates to 156.
            Assert.Equal((int)(150 * 1.02 * 1.02), Score.dinoLife);
            // Leaving the results also writes the save file.
            Assert.True(System.IO.File.Exists(Harness.SaveFile));
        }

        [Fact]
        public void LostLevelReturnsToTheMenuWhichPlaysItAgain()
        {
            // A lost level leaves Score.level at 3, and the menu later opens level 3 again with
            // the counter unchanged.
            EndLevel(3, 3, false);
            Press(Keys.Space);
            Assert.IsType<mainMenu>(Harness.Top());
            Assert.Equal(3, Score.level);
            Score.tutorialViewed = true;
            Press(Keys.Space);
            Harness.FramesUntil(() => Harness.Top() is newLevelScreen);
            Assert.Equal(3, Score.level);
            Assert.Equal(3, Score.normalLevelCounter);
        }

        [Fact]
        public void UnlocksComeAfterTheirLevelsAndEachOnlyOnce()
        {
            // Level 2 queues no unlocks.
            EndLevel(2, 2, true);
            Assert.Empty(Game1.screenManager.unlockedThings);

            // Level 7 sets unlockedGems[0] and queues a unit screen followed by a gem screen, in
            // that order.
            EndLevel(7, 7, true);
            Assert.True(Score.unlockedGems[0]);
            Assert.Equal(new[] { "newUnitScreen", "newGemScreen" }, Game1.screenManager.unlockedThings.Select(s => s.GetType().Name));
            Press(Keys.Space);
            Press(Keys.Space);
            Assert.IsType<newGemScreen>(Harness.Top());

            // Once the stone's panel is in, its dark title shows at its top and its description
            // below the stone.
            GameScreen gem = Harness.Top();
            // The screen is drawn into a 640 by 360 off-screen target cleared to white, then read
            // back pixel by pixel.
            Harness.FramesUntil(() => gem.ScreenState == ScreenState.Active);
            GraphicsDevice device = Game1.screenManager.GraphicsDevice;
            RenderTarget2D target = new RenderTarget2D(device, 640, 360);
            device.SetRenderTarget(target);
            device.Clear(Color.White);
            gem.Draw(new GameTime());
            device.SetRenderTarget(null);
            Color[] shown = new Color[640 * 360];
            target.GetData(shown);
            System.Predicate<Color> dark = c => c.R < 60 && c.G < 110;
            // Skip(640 * 50).Take(640 * 20) covers rows 50 to 69; the next check covers rows 255
            // to 284.
            Assert.Contains(shown.Skip(640 * 50).Take(640 * 20), dark);
            Assert.Contains(shown.Skip(640 * 255).Take(640 * 30), dark);

            Harness.Start();
            // Calling Score.nextLevel directly runs the level transition without any screens.
            Score.levelScore = 10001;
            Score.nextLevel();
            Score.nextLevel();
            Assert.Equal(1, Game1.screenManager.unlockedThings.Count(s => s is newAchievementScreen));
            Assert.True(Score.Achievement[ACHIEVEMENTS.GAMEGEEK]);
            Score.nextLevel();
            Assert.True(Score.Achievement[ACHIEVEMENTS.CYBIL]);
            Score.nextLevel();
            // After the fourth call there are two achievement screens queued in all.
            Assert.Equal(2, Game1.screenManager.unlockedThings.Count(s => s is newAchievementScreen));
        }

        [Fact]
        public void PerfectLevelsCountOnlyInARow()
        {
            Harness.Start();
            Score.nextLevel();
            Score.nextLevel();
            // The run of full-life levels is broken here, so CYBIL stays false after three more
            // calls and is set only by the fourth.
            Score.playerLife = 140;
            Score.nextLevel();
            Score.nextLevel();
            Score.nextLevel();
            Assert.False(Score.Achievement[ACHIEVEMENTS.CYBIL]);
            Score.nextLevel();
            Assert.True(Score.Achievement[ACHIEVEMENTS.CYBIL]);
        }

        [Fact]
        public void DemoEndsAfterTheNinthLevelAndStaysOverTheGame()
        {
            EndLevel(7, 7, true);
            Score.maxColors = 8;
            Press(Keys.Space);
            // Clearing the queue drops level 7's unlocks, so the later checks see only what the
            // following levels add.
            Game1.screenManager.unlockedThings.Clear();
            Press(Keys.Space);
            Assert.Empty(Game1.screenManager.unlockedThings);

            // Without a new Harness.Start, this plays the level the previous Space opened.
            EndCurrentLevel(true);
            Press(Keys.Space);
            Press(Keys.Space);
            // Leaving the level counted as 8 queues exactly one purchaseScreen.
            Assert.IsType<purchaseScreen>(Assert.Single(Game1.screenManager.unlockedThings));

            EndCurrentLevel(true);
            Press(Keys.Space);
            Press(Keys.Space);
            Assert.IsType<purchaseScreen>(Harness.Top());
            // Neither Space nor Escape, even after 30 more frames, takes the purchaseScreen off
            // the top.
            Press(Keys.Space);
            Press(Keys.Escape);
            Harness.Frames(30);
            Assert.IsType<purchaseScreen>(Harness.Top());
        }
    }
}
