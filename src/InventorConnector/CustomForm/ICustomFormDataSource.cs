using System.Collections.Generic;

namespace InventorConnector.CustomForm
{
    /// <summary>
    /// Handles the thumbnail generated for a document.
    /// </summary>
    /// <param name="document">The document the thumbnail was generated for.</param>
    internal delegate void ThumbnailGeneratedEventHandler(Inventor.Document document);

    /// <summary>
    /// Supplies the custom forms with the views, model states and thumbnail of the current Inventor document.
    /// </summary>
    internal interface ICustomFormDataSource
    {
        /// <summary>
        /// The document the form works on.
        /// </summary>
        Inventor.Document CurrentDocument { get; set; }

        /// <summary>
        /// Names of the 3D design views of the current document (key: value returned, value: name shown).
        /// </summary>
        Dictionary<string, string> GetAll3dViews();

        /// <summary>
        /// Names of the model states of the current document (key: value returned, value: name shown).
        /// </summary>
        Dictionary<string, string> GetAllModelStates();

        /// <summary>
        /// Generates a thumbnail of the active document as PNG bytes.
        /// </summary>
        byte[] GenerateThumbnail();

        /// <summary>
        /// Activates the named design view in the current document.
        /// </summary>
        void SetViewsIntoInventorModel(string selectedView);

        /// <summary>
        /// Activates the named model state in the current document.
        /// </summary>
        void SetModelStateIntoInventorModel(string selectedModelState);

        /// <summary>
        /// Name of the active design view of an assembly document.
        /// </summary>
        string GetSelectedViewFromAssemblyDocument(Inventor.AssemblyDocument assemblyDocument);

        /// <summary>
        /// Name of the active design view of a part document.
        /// </summary>
        string GetSelectedViewFromPartDocument(Inventor.PartDocument partDocument);

        /// <summary>
        /// Name of the active model state of an assembly document.
        /// </summary>
        string GetSelectedModelStateFromAssemblyDocument(Inventor.AssemblyDocument assemblyDocument);

        /// <summary>
        /// Name of the active model state of a part document.
        /// </summary>
        string GetSelectedModelStateFromPartDocument(Inventor.PartDocument partDocument);
    }
}
