/*
 * Shows the options form for creating an exchange: a filter choice (none, views or model states),
 * a matching view or model-state selector, a model orientation choice and a thumbnail. Most work
 * goes through the ICustomFormDataSource, which lists views and model states, reports which one
 * the current Inventor document has selected, applies a new selection to the model and renders the
 * thumbnail. HandleInputUpdatedCoreAsync stores each choice in fields and pushes it to the data
 * source or to ConnectorInventorModel.OrientationOfModel, and GetInputFieldsCoreAsync rebuilds the
 * fields from those values. Submission stores nothing, so the result is exposed through
 * GetSelectedFilter, GetSelectedViewNames and GetPlatformAttributes.
 */
using Autodesk.DataExchange.UI.CustomForm;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Inventor;
using InventorConnector;
using InvAddIn.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Utilities = InvAddIn.Helper.Utilities;

namespace InvAddIn.CustomForm
{
    internal class CreateExchangeForm : BaseCustomForm
    {
        /// <summary>
        /// Option values of the filter selector; selectedFilterBy holds one of them, and
        /// GetSelectedFilter and GetPlatformAttributes branch on them.
        /// </summary>
        public static class FilterBy
        {
            internal const string None = "filter-by-none";
            internal const string Views = "filter-by-view";
            internal const string ModelStates = "filter-by-ModelState";
        }
        /// <summary>
        /// Pairs each FilterBy value with the same label GetSelectedFilter returns for it.
        /// </summary>
        private static readonly List<LabeledOption> FilterOptions =
        [
            new LabeledOption(FilterBy.None, "None"),
            new LabeledOption(FilterBy.Views, "Views"),
            new LabeledOption(FilterBy.ModelStates, "Model States")
        ];

        /// <summary>
        /// Ids that match the descriptors built in GetInputFieldsCoreAsync to the branches in
        /// HandleInputUpdatedCoreAsync and GetInputContentCoreAsync.
        /// </summary>
        private static class InputFieldId
        {
            // Filter section
            internal const string FilterSelector = "filter-selector";
            internal const string ViewSelector = "view-selector";
            internal const string ModelStateSelector = "modelStates-selector";

            // Export settings section
            internal const string ModelOrientationSelector = "model-orientation";

            // warning section
            internal const string ThumbnailViewer = "thumbnail-viewer";
            internal const string NumberOfElements = "number-of-elements";
            internal const string ElementsExceedAlert = "elements-exceed-alert";
        }

        /// <summary>
        /// These strings serve both as option values and as labels in ModelOrientation, and they
        /// are what gets stored in ConnectorInventorModel.OrientationOfModel.
        /// </summary>
        private static class Orientation
        {
            internal const string YUp = "Y-Up";
            internal const string ZUp = "Z-Up";
        }

        /// <summary>
        /// Holds a FilterBy value, not a label; it is public and writable, so it can be set before
        /// the fields are built.
        /// </summary>
        public string selectedFilterBy = FilterBy.None;
        private string selectedOrientation = Orientation.YUp;
        private static readonly List<LabeledOption> ModelOrientation =
        [
            new(Orientation.YUp, Orientation.YUp) { Tooltip = "Select 'Y-Up' for compatibility with applications like Inventor or SolidWorks that use a Y-axis-up coordinate system. This setting only affects the orientation of the exported exchange file, not the source model."},
            new(Orientation.ZUp, Orientation.ZUp) { Tooltip = "Select 'Z-Up' to align the exported file's coordinate system with applications that use a Z-axis-up orientation (e.g., Revit, AutoCAD). This setting only affects the orientation of the exported exchange file, not the source model." }
        ];

        /// <summary>
        /// Last values chosen in the form; they feed only the thumbnail hash, while the selectors
        /// show what the document reports.
        /// </summary>
        private string selectedViewName = string.Empty;
        private string selectedModelState = string.Empty;
        private readonly ICustomFormDataSource dataSource;
        /// <summary>
        /// Rebuilt from the chosen view and model state before each field list is built, so it
        /// changes whenever either choice changes.
        /// </summary>
        string imageHash = string.Empty;

        internal CreateExchangeForm(string formId, ICustomFormDataSource dataSource) : base(formId)
        {
            this.dataSource = dataSource;
        }

        /// <summary>
        /// Maps the stored filter id to its display label; any unrecognised value, including an
        /// empty one, reads as None.
        /// </summary>
        internal string GetSelectedFilter()
        {
            switch (selectedFilterBy)
            {
                case FilterBy.Views:
                    return "Views";

                case FilterBy.ModelStates:
                    return "Model States";

                default:
                    return "None";
            }
        }

        /// <inheritdoc/>
        public override bool IsReadyToCommit
        {
            get
            {
                return AllInputsSatisfied();
            }
        }

        /// <summary>
        /// Commit depends only on the document reporting a selected view, whatever filter is
        /// chosen; a document that is neither an assembly nor a part returns null and blocks
        /// commit.
        /// </summary>
        private bool AllInputsSatisfied()
        {
            string viewName = GetSelectedViewNames();

            return !string.IsNullOrEmpty(viewName);
        }

        /// <summary>
        /// Dispatches on document type to ask the data source for the view selected in the current
        /// document; the cast always matches the type just checked, and any other document type
        /// gives null.
        /// </summary>
        public string GetSelectedViewNames()
        {
            if (dataSource.CurrentDocument.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                return this.dataSource.GetSelectedViewFromAssemblyDocument(this.dataSource.CurrentDocument as AssemblyDocument);
            }

            if (dataSource.CurrentDocument.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                return this.dataSource.GetSelectedViewFromPartDocument(this.dataSource.CurrentDocument as PartDocument);
            }

            return null;
        }

        /// <summary>
        /// Same dispatch as GetSelectedViewNames, but for the selected model state.
        /// </summary>
        internal string GetSelectedModelStates()
        {
            if (dataSource.CurrentDocument.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                return this.dataSource.GetSelectedModelStateFromAssemblyDocument(this.dataSource.CurrentDocument as AssemblyDocument);
            }

            if (dataSource.CurrentDocument.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                return this.dataSource.GetSelectedModelStateFromPartDocument(this.dataSource.CurrentDocument as PartDocument);
            }

            return null;
        }

        /// <summary>
        /// Builds a single FilterBy entry holding 'None', the selected view or the selected model
        /// state, depending on selectedFilterBy. The value can be null when the document is neither
        /// an assembly nor a part, which Dictionary accepts. If a lookup throws, the error is
        /// logged and the dictionary comes back without the entry; an unknown filter id also leaves
        /// it empty.
        /// </summary>
        internal Dictionary<string, string> GetPlatformAttributes()
        {
            Dictionary<string, string> platformAttributes = [];

            try
            {
                if (selectedFilterBy == FilterBy.None)
                {
                    platformAttributes.Add("FilterBy", "None");
                }
                else if (selectedFilterBy == FilterBy.Views)
                {
                    string? selectedViewNames = GetSelectedViewNames();
                    platformAttributes.Add("FilterBy", selectedViewNames);
                }
                else if (selectedFilterBy == FilterBy.ModelStates)
                {
                    string? selectedModelState = GetSelectedModelStates();
                    platformAttributes.Add("FilterBy", selectedModelState);
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger?.Error($"Error getting platform attributes: {ex.Message}", nameof(GetPlatformAttributes));
            }

            return platformAttributes;
        }

        /// <summary>
        /// Rebuilds the field list from the current state. The view or model-state selector is
        /// included only for the matching filter, so switching the filter shows one and drops the
        /// other on the next build. The hash is refreshed first so the thumbnail descriptor carries
        /// the latest selection.
        /// </summary>
        protected override Task<IEnumerable<IInputDescriptor>> GetInputFieldsCoreAsync(bool invalidation)
        {
            List<IInputDescriptor> inputFields = [];
            UpdateThumbnailImageHash();

            inputFields.Add(new SelectorDescriptor(InputFieldId.FilterSelector)
            {
                Title = "Filter by",
                Description = "Filter to apply for exchange creation",
                Tooltip = "Filter to apply for exchange creation",
                Multiple = false,
                Selected = [selectedFilterBy],
                Options = FilterOptions
            });

            if (selectedFilterBy == FilterBy.Views)
            {
                inputFields.Add(GenerateViewSelector());
            }
            else if (selectedFilterBy == FilterBy.ModelStates)
            {
                inputFields.Add(GenerateModelStatesSelector());
            }

            inputFields.Add(new SelectorDescriptor(InputFieldId.ModelOrientationSelector)
            {
                Title = "Model Orientation",
                Description = "Apply model orientation while creating the exchange.",
                Multiple = false,
                Selected = [selectedOrientation],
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

            return Task.FromResult(inputFields.AsEnumerable());
        }

        /// <summary>
        /// Returns null instead of throwing when listing the views or reading the selected view
        /// fails.
        /// </summary>
        private SelectorDescriptor GenerateViewSelector()
        {
            try
            {
                // Get available views as labeled options
                var viewOptions = dataSource.GetAll3dViews();

                // Each dictionary entry becomes an option, with the key as its value and the
                // dictionary value as its label.
                var viewOptionsList = viewOptions.Select(i => new LabeledOption(i.Key, i.Value)).ToList();

                // The preselected item comes from the document rather than from selectedViewName,
                // so it shows the view the Inventor model currently reports.
                return new SelectorDescriptor(InputFieldId.ViewSelector)
                {
                    Title = "Views",
                    Required = true,
                    Description = "Select views to filter by",
                    Tooltip = "Select views to filter by",
                    Multiple = false,
                    Selected = [GetSelectedViewNames()],
                    Options = viewOptionsList
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike GenerateViewSelector, this method lets errors from the data source propagate to
        /// the caller.
        /// </summary>
        private SelectorDescriptor GenerateModelStatesSelector()
        {
            var modelStateOptions = this.dataSource.GetAllModelStates();

            var modelStateOptionsList = modelStateOptions.Select(i => new LabeledOption(i.Key, i.Value)).ToList();

            return new SelectorDescriptor(InputFieldId.ModelStateSelector)
            {
                Title = "Model States",
                Required = true,
                Description = "Select model states to filter by",
                Tooltip = "Select model states to filter by",
                Multiple = false,
                Selected = [GetSelectedModelStates()],
                Options = modelStateOptionsList
            };
        }

        /// <inheritdoc/>
        protected override Task<CustomInputContent> GetInputContentCoreAsync(string inputId)
        {
            // Only the thumbnail viewer has content: the data source renders it as PNG bytes on
            // each request, and any other id gets empty PNG content.
            if (inputId == InputFieldId.ThumbnailViewer)
            {
                var imageData = dataSource.GenerateThumbnail();
                return Task.FromResult(new CustomInputContent(MimeType.Png, imageData));
            }

            // Fallback for unknown/unsupported input IDs
            return Task.FromResult(new CustomInputContent(MimeType.Png, null));
        }

        /// <summary>
        /// Stores the changed selection. View and model-state choices are applied to the Inventor
        /// model right away through the data source, and the orientation goes to the static
        /// ConnectorInventorModel.OrientationOfModel, which outlives the form. Always returns true.
        /// </summary>
        protected override Task<bool> HandleInputUpdatedCoreAsync(IInputDescriptor updatedInput)
        {
            if (updatedInput.Id == InputFieldId.FilterSelector)
            {
                var selector = updatedInput as SelectorDescriptor;

                // A cleared selection falls back to None.
                selectedFilterBy = selector?.Selected?.FirstOrDefault() ?? FilterBy.None;
            }

            if (updatedInput.Id == InputFieldId.ViewSelector)
            {
                var viewSelectorValue = updatedInput as SelectorDescriptor;
                // An empty selection passes an empty name to SetViewsIntoInventorModel.
                selectedViewName = viewSelectorValue?.Selected?.FirstOrDefault() ?? string.Empty;

                // Call dataSource method to set view into Inventor document
                this.dataSource.SetViewsIntoInventorModel(selectedViewName);
            }
            else if (updatedInput.Id == InputFieldId.ModelStateSelector)
            {
                // A descriptor with this id that is not a selector is ignored.
                if (updatedInput is not SelectorDescriptor modelStateSelector)
                    return Task.FromResult(true);
                selectedModelState = modelStateSelector.Selected?.FirstOrDefault() ?? string.Empty;
                this.dataSource.SetModelStateIntoInventorModel(selectedModelState);
            }
            else if (updatedInput.Id == InputFieldId.ModelOrientationSelector)
            {
                var orientationSelectorValue = updatedInput as SelectorDescriptor;
                // A cleared orientation falls back to Y-Up, e.g. an empty Selected gives 'Y-Up'.
                selectedOrientation = orientationSelectorValue?.Selected?.FirstOrDefault() ?? Orientation.YUp;
                ConnectorInventorModel.OrientationOfModel = selectedOrientation;
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Nothing is stored on submit; the choices already live in the fields, the document behind
        /// the data source and OrientationOfModel.
        /// </summary>
        protected override Task HandleFormSubmissionCoreAsync(bool commit)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Joins view and model state with ', ': view 'Front' with no model state gives 'Front, ',
        /// and both empty give ', '.
        /// </summary>
        private void UpdateThumbnailImageHash()
        {
            List<string> parts =
            [
                selectedViewName,
                selectedModelState,
            ];
            imageHash = string.Join(", ", parts);
        }
    }
}
