// Stand-in for System.Windows.Controls.UserControl (WPF, PresentationFramework): the type only, with no WPF behaviour,
// so that Mono can load SDK classes whose virtual methods return it (BaseExchangeModel.GetExchangeFilterView).
namespace System.Windows.Controls
{
    public class UserControl
    {
    }
}
