/*
 * Code-behind for the main view; construction only loads its XAML through InitializeComponent, and
 * no data context is set here.
 */
using System.Windows.Controls;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Autodesk.DataExchange.UI.ViewModels.Helpers;
using System.Windows;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    internal partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
