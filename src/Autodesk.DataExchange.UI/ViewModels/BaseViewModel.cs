/*
 * Common base that gives the view models property-change notification from the core Notifiable
 * type.
 */
namespace Autodesk.DataExchange.UI.ViewModels
{
    using Core = global::Autodesk.DataExchange.Core;

    class BaseViewModel : Core.Notifiable
    {
    }
}
