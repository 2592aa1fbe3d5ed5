using System.Windows;
using System.Windows.Controls;

namespace InventorConnector.Helper
{
    /// <summary>
    /// Combo box Helper
    /// </summary>
    public static class ComboBoxExtension
    {
        /// <summary>
        /// When true, every selection change clears SelectedItem, so the combo box never keeps a
        /// selection. The handler is hooked up in the change callback.
        /// </summary>
        public static readonly DependencyProperty SelectionDisableProperty = DependencyProperty.RegisterAttached("SelectionDisable", typeof(bool), typeof(ComboBoxExtension), new PropertyMetadata(false, SelectionDisable));
        private static bool isSelectionDisable;

        private static void SelectionDisable(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //check if the dependency object is a combo box
            if (d is ComboBox comboBox)
            {
                isSelectionDisable = (bool)d.GetValue(SelectionDisableProperty);
                // The handler reads the attached value each time the event fires. Setting the
                // property back to false stops the clearing without unsubscribing.
                comboBox.SelectionChanged += ComboBox_SelectionChanged;
            }
        }

        /// <summary>
        /// Event handler for combo box selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox && (bool)comboBox.GetValue(SelectionDisableProperty))
                comboBox.SelectedItem = null;
        }
    }
}
