/*
 * Code-behind for the create-exchange panel; EventListener sets its DataContext to the
 * create-exchange view model when it builds one.
 */
using System.Windows;
using System.Windows.Controls;
using Autodesk.DataExchange.UI.ViewModels.Interface;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Interaction logic for CreateExchangeView.xaml
    /// </summary>
    internal partial class CreateExchangeView : UserControl
    {
        public CreateExchangeView()
        {
            InitializeComponent();
        }
    }
}
