using System;

namespace Autodesk.DataExchange.UI.Interfaces
{
    /// <summary>
    /// The IMainWindowView interface represents the contract of the Main Window view.
    /// </summary>
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://docs.example/developers_guide/overview/")]
    public interface IMainWindowView
    {
        /// <summary>
        /// Refreshes the overlay ui according to the specified filename and viewName.
        /// </summary>
        /// <param name="filename">Filename of the current Autodesk Revit model.</param>
        /// <param name="viewName">Autodesk Revit view name.</param>
        /// <param name="forceRefresh">Indicates whether a manual refresh is required.</param>
        void Refresh(string filename, string viewName, bool forceRefresh = false);

        /// <summary>
        /// Sets the current Autodesk Revit model name within the UI.
        /// </summary>
        /// <param name="documentName">Autodesk Revit model name.</param>
        void SetDocumentName(string documentName);
    }
}
