/*
 * Checks start-up and failure through the page hosting the game. Harness.Start returns the Game1,
 * which the test expects first among five children of the MainPage's LayoutRoot, beneath an
 * active, fully opaque mainMenu. FadingScreen's 100 ms TransitionOffTime keeps it listed after
 * ExitScreen until frames have run. FailingScreen throws from Draw, and Plugin.Run must carry that
 * error to the page.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using QuabeNix;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartupGivesMainPageWhoseGameRunsTheMainMenu()
        {
            Game1 game = Harness.Start();
            Jurassic.MainPage page = (Jurassic.MainPage)Harness.App.RootVisual;
            Assert.Same(game, page.LayoutRoot.Children[0]);
            Assert.Equal(5, page.LayoutRoot.Children.Count);
            Assert.IsType<mainMenu>(Harness.Top());
            Assert.Equal(ScreenState.Active, Harness.Top().ScreenState);
            Assert.Equal(255, Harness.Top().TransitionAlpha);

            // A screen that takes time to leave is gone once it has left.
            GameScreen fading = new FadingScreen();
            Game1.screenManager.AddScreen(fading, null);
            // One frame runs so the screen is live before it is asked to exit.
            Harness.Frames(1);
            fading.ExitScreen();
            // FramesUntil is used because removal waits for the off transition to finish.
            Harness.FramesUntil(() => !Game1.screenManager.GetScreens().Contains(fading));
        }

        class FadingScreen : GameScreen
        {
            public FadingScreen()
            {
                TransitionOffTime = TimeSpan.FromMilliseconds(100);
            }
        }

        class FailingScreen : GameScreen
        {
            public override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
            {
                throw new InvalidOperationException("broken \"screen\"");
            }
        }

        [Fact]
        public void ExceptionEscapingTheGameReachesThePage()
        {
            // Console.Error is swapped for a StringWriter to capture what reaches the page, and
            // the finally block puts it back even if Run throws.
            TextWriter console = Console.Error;
            StringWriter page = new StringWriter();
            Console.SetError(page);
            try
            {
                Harness.Start();
                Game1.screenManager.AddScreen(new FailingScreen(), null);
                Plugin.Run(Harness.App);
            }
            finally
            {
                Console.SetError(console);
            }
            // The message's double quotes come out as single quotes inside the JavaScript Error
            // text.
            Assert.Contains("throw new Error(\"Unhandled Error in Silverlight Application broken 'screen'", page.ToString());
        }
    }
}
