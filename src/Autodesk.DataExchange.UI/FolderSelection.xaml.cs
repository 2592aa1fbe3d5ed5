/*
 * Code-behind for the folder selection view; EventListener sets its DataContext, after an optional
 * refresh, before returning it.
 */
using Autodesk.DataExchange.UI.ViewModels.Interface;
using System.Windows.Controls;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Interaction logic for FolderSelection.xaml
    /// </summary>
    internal partial class FolderSelection : UserControl
    {
        public FolderSelection()
        {
            InitializeComponent();
        }
    }
}
