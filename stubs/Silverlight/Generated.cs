// Stand-in for what the Silverlight build generates from App.xaml and MainPage.xaml: the x:Name
// fields and InitializeComponent, which loads the .xaml file beside the program.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Jurassic
{
    public partial class App
    {
        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/Jurassic;component/App.xaml", UriKind.Relative));
        }
    }

    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal QuabeNix.Game1 game;
        internal Image image2;
        internal Image image1;
        internal Image image3;
        internal Image image4;

        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/Jurassic;component/MainPage.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.game = (QuabeNix.Game1)this.FindName("game");
            this.image2 = (Image)this.FindName("image2");
            this.image1 = (Image)this.FindName("image1");
            this.image3 = (Image)this.FindName("image3");
            this.image4 = (Image)this.FindName("image4");
        }
    }
}
