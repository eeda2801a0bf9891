using System.Linq;
using Microsoft.Xna.Framework;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using QuabeNix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the plug-in does, and hands keys to the screens.
    /// </summary>
    static class Harness
    {
        public static Jurassic.App App;

        /// <summary>
        /// The storage device of these tests is a folder of their own.
        /// </summary>
        public static readonly string SaveFile;

        static Harness()
        {
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tests-" + System.Guid.NewGuid());
            System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            SaveFile = System.IO.Path.Combine(data, "QuabeNix", Game1.HighScoresFilename);
        }

        public static Game1 Game;

        /// <summary>
        /// The game starts once, as the plug-in starts it; each later call takes it back to its
        /// main menu with the progress of a new player, as a player would find it.
        /// </summary>
        public static Game1 Start()
        {
            Score.resetGame();
            Score.levelScore = 0;
            typeof(Score).GetField("subsequentPerfects", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
            PuyoScreen.spawnPoint = new Vector2(225, 330);
            if (Game == null)
            {
                App = new Jurassic.App();
                App.RaiseStartup();
                Game = ((Jurassic.MainPage)App.RootVisual).game;
            }
            else
            {
                foreach (GameScreen screen in Game1.screenManager.GetScreens())
                    Game1.screenManager.RemoveScreen(screen);
                Game1.screenManager.unlockedThings.Clear();
                ActorManager.clearAll();
                ActorManager.unitsToAdd.Clear();
                Game1.screenManager.AddScreen(new mainMenu(), null);
            }
            Game.RunOneFrame();
            return Game;
        }

        /// <summary>
        /// Runs frames of the game until the condition holds, at most ten seconds of them.
        /// </summary>
        public static void FramesUntil(System.Func<bool> condition)
        {
            for (int i = 0; i < 600 && !condition(); i++)
                Game.RunOneFrame();
            Assert.True(condition());
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        public static GameScreen Top()
        {
            return Game1.screenManager.GetScreens().Last();
        }

        /// <summary>
        /// An input state on which the given keys have just been pressed.
        /// </summary>
        public static InputState Press(params Keys[] keys)
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates = new KeyboardState(keys);
            return input;
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy).GetValue(target);
        }
    }
}
