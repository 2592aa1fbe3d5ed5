using Autodesk.DataExchange.UI.ViewModels;
using Microsoft.Xaml.Behaviors;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Autodesk.DataExchange.UI.Helpers.Behaviors
{
    /// <summary>
    /// This class is used to attach to the Tooltip to download ToolTip preview images on demand.
    /// </summary>
    internal class ExchangeToolTipBehavior : Behavior<ToolTip>
    {
        /// <summary>
        /// This method gets invoked when it gets attached to Tooltip Control and sets up event handlers.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Opened += AssociatedObject_Opened;
        }

        /// <summary>
        /// This method gets invoked when Tooltip Control is opened.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void AssociatedObject_Opened(object sender, RoutedEventArgs e)
        {
            if (sender is ToolTip toolTip)
            {
                // Getting the Associated Data Context
                ExchangeListItemViewModel exchangeListItem = toolTip.DataContext as ExchangeListItemViewModel;
                if (exchangeListItem != null &&
                    exchangeListItem.ExchangeThumbnailPreview == null &&
                    File.Exists(exchangeListItem.ExchangeThumbnail))
                {
                    System.Drawing.Bitmap bitmap = new(exchangeListItem.ExchangeThumbnail);
                    System.IntPtr hBitmap = bitmap.GetHbitmap();
                    System.Windows.Media.Imaging.BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, System.IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    DeleteObject(hBitmap);
                    // bitmap need to be dispose to avoid any handle or file locking issues.
                    bitmap.Dispose();
                    exchangeListItem.ExchangeThumbnailPreview = bitmapSource;
                    exchangeListItem.IsExchangeThumbnailAvailable = true;
                }
            }
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(System.IntPtr hObject);
    }
}
