// Stand-in for System.Windows.Media.ImageSource (WPF, PresentationCore): the type only, with no WPF behaviour, so that Mono
// can load the older UI's exchange list item view model, which keeps its thumbnail preview in a field of this type.
namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}
