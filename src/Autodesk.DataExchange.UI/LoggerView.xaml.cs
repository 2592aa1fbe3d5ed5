/*
 * Code-behind for the logger view; EventListener pairs each instance with a new LoggerViewModel
 * that carries a close action.
 */
using Autodesk.DataExchange.UI.ViewModels.Interface;
using System.Windows.Controls;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Interaction logic for LoggerView.xaml
    /// </summary>
    internal partial class LoggerView : UserControl
    {
        public LoggerView()
        {
            InitializeComponent();
        }
    }
}
