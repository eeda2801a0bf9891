// Stand-in for Silverlight's application model (System.Windows): Application and its events,
// the dispatcher of the deployment, and the XAML loading that generated code calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public class Application
    {
        public event StartupEventHandler Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        /// <summary>
        /// The plug-in raises the application's events through these.
        /// </summary>
        public void RaiseStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        public void RaiseExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        public bool RaiseUnhandledException(Exception ex)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(ex, false);
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }

        /// <summary>
        /// Reads the XAML file beside the program that the locator names ("/Assembly;component/Page.xaml")
        /// and builds its elements into the component, registering each x:Name.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            path = Path.Combine(AppContext.BaseDirectory, path.Substring(path.IndexOf("component/") + "component/".Length));
            XElement root = XElement.Load(path);
            FrameworkElement scope = component as FrameworkElement;
            foreach (XElement child in root.Elements())
                AddChild(component, Build(child, component, scope));
        }

        static readonly XNamespace xamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        static object Build(XElement element, object component, FrameworkElement scope)
        {
            // A property element such as Application.Resources holds no element here.
            if (element.Name.LocalName.Contains("."))
                return null;
            string ns = element.Name.NamespaceName;
            Type type = ns.StartsWith("clr-namespace:")
                ? component.GetType().Assembly.GetType(ns.Substring("clr-namespace:".Length).Split(';')[0] + "." + element.Name.LocalName, true)
                : typeof(Application).Assembly.GetType("System.Windows.Controls." + element.Name.LocalName, true);
            object built = Activator.CreateInstance(type);
            // Only x:Name is read and every other attribute is ignored, while Silverlight's XAML
            // loader sets each attribute as a property of the element.
            XAttribute name = element.Attribute(xamlNamespace + "Name");
            if (name != null && scope != null)
            {
                scope.names[name.Value] = built;
                if (built is FrameworkElement)
                    ((FrameworkElement)built).Name = name.Value;
            }
            foreach (XElement child in element.Elements())
                AddChild(built, Build(child, component, scope));
            return built;
        }

        static void AddChild(object parent, object child)
        {
            if (child == null)
                return;
            if (parent is Controls.Panel)
                ((Controls.Panel)parent).Children.Add(child);
            else if (parent is Controls.UserControl)
                ((Controls.UserControl)parent).Content = child;
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> names = new Dictionary<string, object>();

        public string Name { get; set; }

        public object FindName(string name)
        {
            object found;
            names.TryGetValue(name, out found);
            return found;
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        readonly Queue<Action> queue = new Queue<Action>();

        /// <summary>
        /// The action just waits in the queue until RunQueued is called, while Silverlight runs it
        /// later on the UI thread by itself.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            queue.Enqueue(a);
        }

        /// <summary>
        /// The plug-in runs what was queued once the call that queued it has returned.
        /// </summary>
        public void RunQueued()
        {
            while (queue.Count > 0)
                queue.Dequeue()();
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<object> Children { get; } = new List<object>();
    }

    public class Grid : Panel
    {
    }

    public class Image : FrameworkElement
    {
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>
    /// The page: what a script would put on the browser's console goes to standard error.
    /// </summary>
    public class HtmlWindow
    {
        /// <summary>
        /// Nothing is run: the script text is printed and null returned, while Silverlight
        /// evaluates it as JavaScript in the page.
        /// </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
