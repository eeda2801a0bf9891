// Stand-in for the Silverlight plug-in: it creates the application, raises its Startup, runs the
// game that its RootVisual holds in a window, hands an exception that escapes the game to
// Application.UnhandledException, runs what the application queued on the dispatcher, and raises
// Exit when the game ends.
using Microsoft.Xna.Framework;

namespace System.Windows
{
    public static class Plugin
    {
        public static void Main()
        {
            Jurassic.App app = new Jurassic.App();
            app.RaiseStartup();
            Run(app);
        }

        /// <summary>
        /// The first game found in the visual tree under the element, depth first.
        /// </summary>
        public static Game FindGame(object element)
        {
            if (element is Game)
                return (Game)element;
            if (element is Controls.UserControl)
                return FindGame(((Controls.UserControl)element).Content);
            if (element is Controls.Panel)
                foreach (object child in ((Controls.Panel)element).Children)
                {
                    Game game = FindGame(child);
                    if (game != null)
                        return game;
                }
            return null;
        }

        public static void Run(Application app)
        {
            Game game = FindGame(app.RootVisual);
            try
            {
                game.Run();
            }
            catch (Exception ex)
            {
                bool handled = app.RaiseUnhandledException(ex);
                Deployment.Current.Dispatcher.RunQueued();
                if (!handled)
                    throw;
            }
            finally
            {
                app.RaiseExit();
            }
        }
    }
}
