/*
 * Code-behind for the root page that App shows at startup; it only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using QuabeNix;

namespace Jurassic
{
    public partial class MainPage : UserControl
    {

        public MainPage()
        {
            InitializeComponent();
        }

    }
}
