// Stand-in for WPF's Window, its FrameworkElement base, SystemParameters and MessageBox (PresentationFramework): the
// members the add-in's UIClient.GetValidExchangesAsync names, so that Mono can load and compile it. There is no WPF
// under Mono: using any of them throws PlatformNotSupportedException (the add-in catches it and logs it).
namespace System.Windows
{
    public class FrameworkElement
    {
        public double Width { get => throw NoWpf(); set => throw NoWpf(); }
        public double Height { get => throw NoWpf(); set => throw NoWpf(); }

        internal static Exception NoWpf() => new PlatformNotSupportedException("WPF does not run here.");
    }

    public class Window : FrameworkElement
    {
        public Window() => throw NoWpf();

        public double Left { get => throw NoWpf(); set => throw NoWpf(); }
        public double Top { get => throw NoWpf(); set => throw NoWpf(); }
        public WindowStyle WindowStyle { get => throw NoWpf(); set => throw NoWpf(); }
        public bool ShowInTaskbar { get => throw NoWpf(); set => throw NoWpf(); }
        public bool AllowsTransparency { get => throw NoWpf(); set => throw NoWpf(); }
        public bool Topmost { get => throw NoWpf(); set => throw NoWpf(); }

        public void Hide() => throw NoWpf();
    }

    public enum WindowStyle
    {
        None = 0
    }

    public static class SystemParameters
    {
        public static double PrimaryScreenWidth => throw FrameworkElement.NoWpf();
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) => throw FrameworkElement.NoWpf();
    }

    public enum MessageBoxButton
    {
        YesNo = 4
    }

    public enum MessageBoxImage
    {
        Question = 32
    }

    public enum MessageBoxResult
    {
        Yes = 6
    }
}
