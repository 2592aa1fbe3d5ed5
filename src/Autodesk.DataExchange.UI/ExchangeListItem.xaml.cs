/*
 * Code-behind for one exchange list item; the constructor only loads the XAML markup through
 * InitializeComponent, with no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Autodesk.DataExchange.UI.ViewModels.Interface;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Interaction logic for ExchangeListItem.xaml
    /// </summary>
    internal partial class ExchangeListItem : UserControl
    {
        public ExchangeListItem()
        {
            InitializeComponent();
        }
    }
}
