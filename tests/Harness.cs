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
            App = new Jurassic.App();
            App.RaiseStartup();
            Game1 game = ((Jurassic.MainPage)App.RootVisual).game;
            game.RunOneFrame();
            return game;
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
