/*
 * A reusable title bar control whose settings are exposed as dependency properties, so the XAML
 * that places it can bind a title, an icon and a cancel command. Each property pairs a static
 * registration with a CLR wrapper over GetValue and SetValue. By default the cancel button is
 * visible and enabled and the icon is collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Interaction logic for PanelTitleControl.xaml
    /// </summary>
    internal partial class PanelTitleControl : UserControl
    {
        public PanelTitleControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Registered under the name CancelCommand; the registered name must match the wrapper
        /// property for XAML bindings to resolve it.
        /// </summary>
        public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register("CancelCommand", typeof(ICommand), typeof(PanelTitleControl), new PropertyMetadata(null));

        public ICommand CancelCommand
        {
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        public static readonly DependencyProperty PanelTitleTextProperty = DependencyProperty.Register("PanelTitleText", typeof(string), typeof(PanelTitleControl), new PropertyMetadata(null));

        public string PanelTitleText
        {
            get { return (string)GetValue(PanelTitleTextProperty); }
            set { SetValue(PanelTitleTextProperty, value); }
        }

        /// <summary>
        /// Defaults to Visible, so the cancel button shows unless a binding or setter hides it.
        /// </summary>
        public static readonly DependencyProperty CancelButtonVisibilityProperty = DependencyProperty.Register("CancelButtonVisibility", typeof(Visibility), typeof(PanelTitleControl), new PropertyMetadata(Visibility.Visible));

        public Visibility CancelButtonVisibility
        {
            get { return (Visibility)GetValue(CancelButtonVisibilityProperty); }
            set { SetValue(CancelButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so the cancel button stays enabled unless it is set otherwise.
        /// </summary>
        public static readonly DependencyProperty CancelButtonIsEnabledProperty = DependencyProperty.Register("CancelButtonIsEnabled", typeof(bool), typeof(PanelTitleControl), new PropertyMetadata(true));

        public bool CancelButtonIsEnabled
        {
            get { return (bool)GetValue(CancelButtonIsEnabledProperty); }
            set { SetValue(CancelButtonIsEnabledProperty, value); }
        }

        /// <summary>
        /// Read-only and not registered as a dependency property. It returns Collapsed whatever
        /// CancelButtonVisibility holds, so its value never changes.
        /// </summary>
        public Visibility SeparatorVisibility
        {
            get
            {
                Visibility visibility = (Visibility)GetValue(PanelTitleControl.CancelButtonVisibilityProperty);
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Registered with null metadata, so the default value is null and no change callback is
        /// attached.
        /// </summary>
        public static readonly DependencyProperty TitleIconSourceProperty = DependencyProperty.Register("TitleIconSource", typeof(ImageSource), typeof(PanelTitleControl), null);

        public ImageSource TitleIconSource
        {
            get { return (ImageSource)GetValue(TitleIconSourceProperty); }
            set { SetValue(TitleIconSourceProperty, value); }
        }

        /// <summary>
        /// Defaults to Collapsed, unlike the cancel button's visibility, which defaults to Visible.
        /// </summary>
        public static readonly DependencyProperty TitleIconVisibilityProperty = DependencyProperty.Register("TitleIconVisibility", typeof(Visibility), typeof(PanelTitleControl), new PropertyMetadata(Visibility.Collapsed));

        public Visibility TitleIconVisibility
        {
            get { return (Visibility)GetValue(TitleIconVisibilityProperty); }
            set { SetValue(TitleIconVisibilityProperty, value); }
        }

    }
}
