/*
 * Turns a TreeViewItem into a left-only margin that grows by Length for each level of depth
 * reported by GetDepth, so nested items indent further.
 */
using Autodesk.DataExchange.UI.Helpers;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Autodesk.DataExchange.UI.Converters
{
    internal class LeftMarginMultiplierConverter : IValueConverter
    {
        public double Length { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not TreeViewItem item)
            {
                // Null or any non-TreeViewItem value gets no margin.
                return new Thickness(0);
            }
            // With Length 19 and depth 2, the left margin is 38.
            return new Thickness(Length * item.GetDepth(), 0, 0, 0);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
