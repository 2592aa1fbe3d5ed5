using System.Windows.Controls;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Interaction logic for LoadingView.xaml
    /// </summary>
    internal partial class LoadingView : UserControl
    {
        /// <summary>
        /// Has no logic of its own; its content comes from the XAML loaded by InitializeComponent.
        /// </summary>
        public LoadingView()
        {
            InitializeComponent();
        }
    }
}
