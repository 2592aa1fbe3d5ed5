/*
 * Adds an attached bool property for ComboBox. Setting the property gives the ComboBox a
 * SelectionChanged handler that clears SelectedItem whenever the property is currently true, so
 * items can be listed but never stay selected.
 */
using System.Windows;
using System.Windows.Controls;

namespace InventorConnector.Helpers
{
    public static class ComboBoxExtension
    {
        public static readonly DependencyProperty SelectionDisableProperty =
            DependencyProperty.RegisterAttached("SelectionDisable", typeof(bool),
                typeof(ComboBoxExtension), new PropertyMetadata(false, SelectionDisable));

        private static bool isSelectionDisable;

        private static void SelectionDisable(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboBox comboBox = d as ComboBox;
            if (comboBox != null)
            {
                isSelectionDisable = (bool)d.GetValue(SelectionDisableProperty);
                comboBox.SelectionChanged += ComboBox_SelectionChanged;
            }
        }

        private static void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The property is read when the event fires, not from the static field, so setting it
            // back to false lets later selections stand.
            if (sender is ComboBox && (bool)((ComboBox)sender).GetValue(SelectionDisableProperty))
            {
                ComboBox comboBox = sender as ComboBox;
                if (comboBox != null)
                {
                    comboBox.SelectedItem = null;
                }
            }
        }
    }
}
