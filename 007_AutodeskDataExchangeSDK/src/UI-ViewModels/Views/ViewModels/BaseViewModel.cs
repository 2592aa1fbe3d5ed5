namespace Autodesk.DataExchange.UI.ViewModels
{
    class BaseViewModel : Core.Notifiable
    {
    }
}
