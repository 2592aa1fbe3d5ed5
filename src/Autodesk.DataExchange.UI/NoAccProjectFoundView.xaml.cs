/*
 * Code-behind for NoACCProjectFoundView; construction only loads its XAML markup, and the class
 * adds no other members.
 */
using System.Windows.Controls;
using Autodesk.DataExchange.UI.ViewModels.Interface;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Interaction logic for NoAccProjectFoundView.xaml
    /// </summary>
    internal partial class NoACCProjectFoundView : UserControl
    {
        public NoACCProjectFoundView()
        {
            InitializeComponent();
        }
    }
}
