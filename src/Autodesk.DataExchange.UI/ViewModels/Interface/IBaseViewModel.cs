using System;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    /// <summary>
    /// Common type of the view models the views take as their data context.
    /// </summary>
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface IBaseViewModel
    {
    }
}
