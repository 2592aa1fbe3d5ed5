using Autodesk.DataExchange.UI.CustomForm;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace InventorConnector.CustomForm
{
    /// <summary>
    /// Represents a custom form implementation used for creating exchanges in the Inventor connector.
    /// </summary>
    internal class CreateExchangeForm : BaseCustomForm
    {
        private readonly ICustomFormDataSource dataSource;

        // ---------------------------------------------------------------------
        // Constants / option catalogues
        // ---------------------------------------------------------------------

        /// <summary>
        /// Stable identifiers for the input fields rendered by the form.
        /// Kept as constants so handlers (<see cref="HandleInputUpdatedCoreAsync"/>)
        /// can match on a single canonical value without duplicating literals.
        /// </summary>
        private static class InputFieldId
        {
            internal const string FilterSelector = "filter-selector";
            internal const string ViewSelector = "view-selector";
            internal const string ModelStateSelector = "modelStates-selector";
            internal const string ModelOrientationSelector = "model-orientation";
            internal const string ThumbnailViewer = "thumbnail-viewer";
            internal const string NumberOfElements = "number-of-elements";
            internal const string ElementsExceedAlert = "elements-exceed-alert";
        }

        /// <summary>
        /// Model orientation values.
        /// </summary>
        private static class Orientation
        {
            /// <summary>
            /// These strings must equal the ModelOrientation option ids so the Selected value
            /// matches an option.
            /// </summary>
            internal const string YUp = "Y-Up";
            internal const string ZUp = "Z-Up";
        }

        /// <summary>
        /// Selectable "Filter by" options rendered at the top of the form.
        /// </summary>
        private static readonly List<LabeledOption> FilterOptions = new()
        {
            new LabeledOption("filter-by-none", "None"),
            new LabeledOption("filter-by-view", "Views"),
            new LabeledOption("filter-by-ModelState", "Model States"),
        };

        /// <summary>
        /// Selectable model orientation values rendered on the form.
        /// </summary>
        private static readonly List<LabeledOption> ModelOrientation = new()
        {
            new LabeledOption("Y-Up", "Y-Up") { Tooltip = "Select 'Y-Up' for compatibility with applications like Inventor or SolidWorks that use a Y-axis-up coordinate system. This setting only affects the orientation of the exported exchange file, not the source model." },
            new LabeledOption("Z-Up", "Z-Up") { Tooltip = "Select 'Z-Up' to align the exported file's coordinate system with applications that use a Z-axis-up orientation (e.g., Revit, AutoCAD). This setting only affects the orientation of the exported exchange file, not the source model." }
        };

        #region State

        /// <summary>
        /// Filter mode chosen by the user in the "Filter by" selector.
        /// Reported via <see cref="GetPlatformAttributes"/> under the <c>FilterBy</c> key.
        /// </summary>
        public string selectedFilterBy = FilterBy.None;

        /// <summary>Model orientation chosen via the orientation selector.</summary>
        private string selectedOrientation = Orientation.YUp;

        /// <summary>View name chosen via the view selector.</summary>
        private string selectedViewName = string.Empty;

        /// <summary>Model-state name chosen via the model-state selector.</summary>
        private string selectedModelState = string.Empty;

        /// <summary>
        /// Hash passed to the thumbnail viewer so the thumbnail refreshes
        /// when the user changes the selection.
        /// </summary>
        private string imageHash = string.Empty;

        #endregion

        /// <summary>
        /// Values of the "Filter by" selector.
        /// </summary>
        public static class FilterBy
        {
            /// <summary>
            /// These values must equal the FilterOptions ids and the literals in GetSelectedFilter.
            /// </summary>
            internal const string None = "filter-by-none";
            internal const string Views = "filter-by-view";
            internal const string ModelStates = "filter-by-ModelState";
        }

        internal CreateExchangeForm(string formId, ICustomFormDataSource dataSource) : base(formId)
        {
            // CustomFormFactory rejects a null data source before it passes one here.
            this.dataSource = dataSource;
        }

        /// <summary>
        /// Maps a filter id to the label shown in FilterOptions, and any unmatched id gives "None".
        /// These case literals repeat the FilterBy values, so renaming one means updating both.
        /// </summary>
        internal string GetSelectedFilter()
        {
            switch (selectedFilterBy)
            {
                case "filter-by-view":
                    return "Views";
                case "filter-by-ModelState":
                    return "Model States";
            }

            return "None";
        }

        /// <summary>
        /// Returns the input fields of this form.
        /// </summary>
        /// <param name="invalidation">Not used in this method.</param>
        /// <returns>A task that represents the asynchronous operation and returns an enumerable of input fields.</returns>
        protected override Task<IEnumerable<IInputDescriptor>> GetInputFieldsCoreAsync(bool invalidation)
        {
            List<IInputDescriptor> inputFields = new();
            // Recomputed before the descriptors are built so the viewer gets a hash for the
            // current view and model state, not the ones from the previous render.
            UpdateThumbnailImageHash();

            inputFields.Add(new SelectorDescriptor(InputFieldId.FilterSelector)
            {
                Title = "Filter by",
                Description = "Filter to apply for exchange creation",
                Tooltip = "Filter to apply for exchange creation",
                Multiple = false,
                Selected = new List<string>() { this.selectedFilterBy },
                Options = FilterOptions
            });

            // At most one extra selector appears, and FilterBy.None adds neither.
            if (this.selectedFilterBy == FilterBy.Views)
            {
                inputFields.Add(GenerateViewSelector());
            }
            else if (this.selectedFilterBy == FilterBy.ModelStates)
            {
                inputFields.Add(GenerateModelStatesSelector());
            }

            inputFields.Add(new SelectorDescriptor(InputFieldId.ModelOrientationSelector)
            {
                Title = "Model Orientation",
                Description = "Apply model orientation while creating the exchange.",
                Multiple = false,
                Selected = new List<string>() { this.selectedOrientation },
                Options = ModelOrientation
            });

            inputFields.Add(new ImageViewerDescriptor(InputFieldId.ThumbnailViewer)
            {
                Title = "",
                Description = "Thumbnail of the selected view",
                Tooltip = "Thumbnail of the selected view",
                MaxHeight = 512,
                ImageHash = imageHash
            });

            return Task.FromResult((IEnumerable<IInputDescriptor>)inputFields);
        }

        private SelectorDescriptor GenerateViewSelector()
        {
            try
            {
                // Each entry's Key becomes the option id and its Value the shown label.
                var options = dataSource.GetAll3dViews().Select(i => new LabeledOption(i.Key, i.Value)).ToList();
                // Pre-selection comes from the document's current view, not from selectedViewName.
                return new SelectorDescriptor(InputFieldId.ViewSelector)
                {
                    Title = "Views",
                    Required = true,
                    Description = "Select views to filter by",
                    Tooltip = "Select views to filter by",
                    Multiple = false,
                    Selected = new List<string>() { this.GetSelectedViewNames() },
                    Options = options
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        private SelectorDescriptor GenerateModelStatesSelector()
        {
            var options = dataSource.GetAllModelStates().Select(i => new LabeledOption(i.Key, i.Value)).ToList();
            return new SelectorDescriptor(InputFieldId.ModelStateSelector)
            {
                Title = "Model States",
                Required = true,
                Description = "Select model states to filter by",
                Tooltip = "Select model states to filter by",
                Multiple = false,
                Selected = new List<string>() { this.GetSelectedModelStates() },
                Options = options
            };
        }

        /// <summary>
        /// Returns the thumbnail you see in the dialog.
        /// </summary>
        /// <param name="inputId">The Id of the input whose content is requested.</param>
        /// <returns>The content of the input that can be of type string or json.</returns>
        protected override Task<CustomInputContent> GetInputContentCoreAsync(string inputId)
        {
            // Only the thumbnail viewer has content, and every other id gets a PNG content object
            // with null data.
            if (inputId == InputFieldId.ThumbnailViewer)
            {
                // A new thumbnail is generated on every content request.
                var thumbnail = dataSource.GenerateThumbnail();
                return Task.FromResult(new CustomInputContent(MimeType.Png, thumbnail));
            }

            return Task.FromResult(new CustomInputContent(MimeType.Png, null));
        }

        /// <summary>
        /// Handles the user input and perform the task.
        /// </summary>
        /// <param name="updatedInput">Input by the user.</param>
        /// <returns>Waits for the processing of the task.</returns>
        protected override Task<bool> HandleInputUpdatedCoreAsync(IInputDescriptor updatedInput)
        {
            // The ids are distinct constants, so at most one of the branches below matches, even
            // though this check sits outside the else-if chain.
            if(updatedInput.Id == InputFieldId.FilterSelector)
            {
                var filterSelectorInput = updatedInput as SelectorDescriptor;
                // Falls back to FilterBy.None when the input is not a SelectorDescriptor or
                // nothing is selected. The value is also copied to ConnectorInventorModel, where
                // code outside this form can read it.
                selectedFilterBy = filterSelectorInput?.Selected.FirstOrDefault() ?? FilterBy.None;
                ConnectorInventorModel.SelectedFilterBy = selectedFilterBy;
            }

            if (updatedInput.Id == InputFieldId.ViewSelector)
            {
                var viewSelectorInput = updatedInput as SelectorDescriptor;
                selectedViewName = viewSelectorInput?.Selected.FirstOrDefault() ?? string.Empty;
                // The selection is pushed into the model as soon as it changes, not at submission.
                dataSource.SetViewsIntoInventorModel(selectedViewName);
            }
            else if (updatedInput.Id == InputFieldId.ModelStateSelector)
            {
                var modelStateSelectorInput = updatedInput as SelectorDescriptor;
                selectedModelState = modelStateSelectorInput?.Selected.FirstOrDefault() ?? string.Empty;
                dataSource.SetModelStateIntoInventorModel(selectedModelState);
            }
            else if (updatedInput.Id == InputFieldId.ModelOrientationSelector)
            {
                var orientationSelectorInput = updatedInput as SelectorDescriptor;
                // An empty or non-selector update resets the orientation to Y-Up.
                selectedOrientation = orientationSelectorInput?.Selected.FirstOrDefault() ?? Orientation.YUp;
                ConnectorInventorModel.OrientationOfModel = selectedOrientation;
            }

            // Returns true for every input id, including ones none of the branches above matched.
            return Task.FromResult(true);
        }

        /// <summary>
        /// Handles the submission of a form.
        /// </summary>
        /// <param name="commit">The representing whether to upload or redirect to the browser based on the state of the inputs on the form.</param>
        /// <returns>A completed task.</returns>
        protected override Task HandleFormSubmissionCoreAsync(bool commit)
        {
            // Every selection was already applied in HandleInputUpdatedCoreAsync, so nothing
            // remains to do here.
            return Task.CompletedTask;
        }

        /// <summary>
        /// The "Create exchange" button is enabled only when this returns true.
        /// </summary>
        public override bool IsReadyToCommit
        {
            get
            {
                return AllInputsSatisfied();
            }
        }

        /// <summary>
        /// Determines whether all inputs are satisfied.
        /// </summary>
        /// <returns>
        /// True if all inputs are satisfied, otherwise false.
        /// </returns>
        private bool AllInputsSatisfied()
        {
            // Readiness depends only on the document reporting a selected view, whatever filter
            // mode is chosen. Documents other than parts and assemblies give null and are never
            // ready.
            return !string.IsNullOrEmpty(GetSelectedViewNames());
        }

        internal void UpdateThumbnailImageHash()
        {
            // Any change to either selection changes the string, which lets the viewer refresh.
            // For example, view "Top" with no model state gives "Top, ".
            List<string> parameters = new List<string> { selectedViewName, selectedModelState };
            imageHash = string.Join(", ", parameters);
        }

        /// <summary>
        /// Gets the active view name of the current document.
        /// </summary>
        /// <returns>The active view name, or null for other document types.</returns>
        public string GetSelectedViewNames()
        {
            if (dataSource.CurrentDocument.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
            {
                // The as cast matches the DocumentType just checked.
                return dataSource.GetSelectedViewFromAssemblyDocument(dataSource.CurrentDocument as Inventor.AssemblyDocument);
            }
            else if (dataSource.CurrentDocument.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
            {
                return dataSource.GetSelectedViewFromPartDocument(dataSource.CurrentDocument as Inventor.PartDocument);
            }
            // Any other document type has no view to report.
            return null;
        }

        internal string GetSelectedModelStates()
        {
            if (dataSource.CurrentDocument.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
            {
                return dataSource.GetSelectedModelStateFromAssemblyDocument(dataSource.CurrentDocument as Inventor.AssemblyDocument);
            }
            else if (dataSource.CurrentDocument.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
            {
                return dataSource.GetSelectedModelStateFromPartDocument(dataSource.CurrentDocument as Inventor.PartDocument);
            }
            // Any other document type has no model state to report.
            return null;
        }

        /// <summary>
        /// The FilterBy entry holds "None" or the document's selected view or model-state name, not
        /// the filter id. An unrecognised filter value gives an empty dictionary.
        /// </summary>
        internal Dictionary<string, string> GetPlatformAttributes()
        {
            Dictionary<string, string> platformAttributes = new Dictionary<string, string>();
            try
            {
                if (selectedFilterBy == FilterBy.None)
                {
                    platformAttributes.Add("FilterBy", "None");
                }
                else if (selectedFilterBy == FilterBy.Views)
                {
                    var selectedViews = GetSelectedViewNames();
                    platformAttributes.Add("FilterBy", selectedViews);
                }
                else if (selectedFilterBy == FilterBy.ModelStates)
                {
                    var selectedModelStates = GetSelectedModelStates();
                    platformAttributes.Add("FilterBy", selectedModelStates);
                }
            }
            catch (Exception ex) 
            {
                StandardAddInServer.Logger?.Error(
                    $"Error getting platform attributes: {ex.Message}",
                    "GetPlatformAttributes");
            }
            return platformAttributes;
        }
    }
}
