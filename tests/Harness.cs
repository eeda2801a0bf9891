using System.Linq;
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

        public static Game1 Start()
        {
            Score.resetGame();
            PuyoScreen.spawnPoint = new Microsoft.Xna.Framework.Vector2(225, 330);
            App = new Jurassic.App();
            App.RaiseStartup();
            Game1 game = ((Jurassic.MainPage)App.RootVisual).game;
            Game = game;
            game.RunOneFrame();
            return game;
        }

        public static Game1 Game;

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
