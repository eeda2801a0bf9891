/*
 * Checks that progress held in static Score fields survives Game1.SaveHighScores and a later load.
 * LoadAsTheGameStarts finds Game1's non-public instance method LoadHighScoresCallback by
 * reflection and binds it to Harness.Game as an AsyncCallback. It then passes that callback to
 * Guide.BeginShowStorageDeviceSelector. The assertions follow that call directly, so they rely on
 * the load having run by the time it returns.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.GamerServices;
using QuabeNix;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        /// <summary>
        /// What the game does as it starts: the device selector hands the device to the load.
        /// </summary>
        static void LoadAsTheGameStarts()
        {
            MethodInfo load = typeof(Game1).GetMethod("LoadHighScoresCallback", BindingFlags.Instance | BindingFlags.NonPublic);
            Guide.BeginShowStorageDeviceSelector((AsyncCallback)Delegate.CreateDelegate(typeof(AsyncCallback), Harness.Game, load), null);
        }

        [Fact]
        public void SavedProgressComesBackWhenTheGameStartsAgain()
        {
            Harness.Start();
            Score.level = 5;
            Score.normalLevelCounter = 4;
            Score.maxColors = 6;
            Score.score = 1234;
            Score.tutorialViewed = true;
            Score.difficulty = 1;
            Score.Achievement[3] = true;
            Score.unlockedGems[0] = true;
            Game1.SaveHighScores();

            // Score.resetGame runs between save and load, so the assertions check what the load
            // brings back.
            Score.resetGame();
            LoadAsTheGameStarts();

            Assert.Equal(5, Score.level);
            Assert.Equal(4, Score.normalLevelCounter);
            Assert.Equal(6, Score.maxColors);
            Assert.Equal(1234, Score.score);
            Assert.True(Score.tutorialViewed);
            Assert.Equal(1, Score.difficulty);
            Assert.True(Score.Achievement[3]);
            Assert.True(Score.unlockedGems[0]);
            // A gem that was never set stays false after the load.
            Assert.False(Score.unlockedGems[1]);
        }

        [Fact]
        public void ProgressSavedPastTheNinthLevelStillEndsTheDemo()
        {
            Harness.Start();
            Score.normalLevelCounter = 8;
            Score.nextLevel();
            // The queue is emptied after nextLevel, so the single purchaseScreen found afterwards
            // was queued by the load.
            Game1.screenManager.unlockedThings.Clear();

            LoadAsTheGameStarts();
            Assert.IsType<purchaseScreen>(Assert.Single(Game1.screenManager.unlockedThings));
        }

        [Fact]
        public void StartWithNoSavedFileKeepsTheDefaults()
        {
            Harness.Start();
            // With no save file, the load keeps the defaults: tutorialViewed false, level 0,
            // maxColors 4.
            File.Delete(Harness.SaveFile);
            LoadAsTheGameStarts();
            Assert.False(Score.tutorialViewed);
            Assert.Equal(0, Score.level);
            Assert.Equal(4, Score.maxColors);
        }
    }
}
