/*
 * Checks what Space on the main menu opens. It sends a key state to the top screen, then runs
 * frames until the menu is gone. That gives the tutorial when Score.tutorialViewed is false, and
 * otherwise a level with its intro on top. Each part calls Harness.Start again to return to a lone
 * main menu.
 */
using Microsoft.Xna.Framework.Input;
using QuabeNix;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void SpaceOnTheEggOpensTheTutorialFirstThenTheLevelIntro()
        {
            Game1 game = Harness.Start();
            Assert.True(game.IsActive);
            Score.tutorialViewed = false;
            Harness.Top().HandleInput(Harness.Press(Keys.Space));
            Harness.FramesUntil(() => !(Harness.Top() is mainMenu));
            Assert.IsType<inGameTutorialScreen>(Harness.Top());

            Harness.Start();
            Score.tutorialViewed = true;
            Score.level = 0;
            Harness.Top().HandleInput(Harness.Press(Keys.Space));
            Harness.FramesUntil(() => !(Harness.Top() is mainMenu));
            Harness.Frames(1);
            Assert.IsType<newLevelScreen>(Harness.Top());
            Assert.IsType<PuyoScreen>(Game1.screenManager.GetScreens()[1]);

            // Past the levels that the egg opens, it stays shut.
            Harness.Start();
            Score.tutorialViewed = true;
            Score.level = 33;
            Harness.Top().HandleInput(Harness.Press(Keys.Space));
            // A fixed count of frames is run rather than FramesUntil, since the menu is expected
            // to stay.
            Harness.Frames(100);
            Assert.IsType<mainMenu>(Assert.Single(Game1.screenManager.GetScreens()));
        }
    }
}
