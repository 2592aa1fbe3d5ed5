/*
 * Shows a placement form for loading an exchange and turns the user's choice into the shared
 * placement details. The constructor seeds the selected option from the saved preference in
 * Utilities, and for a custom position it also seeds X, Y and Z. GetInputFieldsCoreAsync builds a
 * selector, plus three number fields and a unit note only for a custom position.
 * HandleInputUpdatedCoreAsync copies each edited field back into the properties.
 * HandleFormSubmissionCoreAsync writes Utilities.ExchangePlacementDetails and saves it as the new
 * default on commit, or clears it on cancel.
 */
using Autodesk.DataExchange.UI.CustomForm;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Inventor24CADUtility.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Utilities = InvAddIn.Helper.Utilities;

namespace InvAddIn.CustomForm
{
    internal class AdvancedLoadForm : BaseCustomForm
    {
        private readonly ICustomFormDataSource dataSource;

        /// <summary>
        /// Placement options selected by user.
        /// </summary>
        internal ExchangePlacementOptions PlacementOptions { get; private set; } = ExchangePlacementOptions.LoadInOrigin;

        /// <summary>
        /// Starts from the saved preference, so the form reopens with the last committed choice;
        /// when nothing was saved, Utilities supplies LoadInOrigin and the coordinates stay at 0.
        /// </summary>
        internal AdvancedLoadForm(string formId, ICustomFormDataSource dataSource) : base(formId)
        {
            this.dataSource = dataSource;

            var exchangeImportDetails = Utilities.GetDefaultExchangeImportDetails();
            if (exchangeImportDetails != null)
            {
                PlacementOptions = exchangeImportDetails.ExchangePlacementOptions;

                // Coordinates are restored only for a custom position with a stored point; for any
                // other option X, Y and Z keep their default 0 even if a point was saved.
                if (exchangeImportDetails.ExchangePlacementOptions == ExchangePlacementOptions.LoadWithCustomPosition &&
                    exchangeImportDetails.ExchangePlacement != null)
                {
                    X = exchangeImportDetails.ExchangePlacement.X;
                    Y = exchangeImportDetails.ExchangePlacement.Y;
                    Z = exchangeImportDetails.ExchangePlacement.Z;
                }
            }
        }

        /// <summary>
        /// Every option is acceptable, including a custom position whose coordinates are still 0,
        /// so commit never waits on input.
        /// </summary>
        public override bool IsReadyToCommit
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Custom placement coordinates, in the document's display length unit; they are used only
        /// when PlacementOptions is LoadWithCustomPosition.
        /// </summary>
        internal double X { get; private set; }
        internal double Y { get; private set; }
        internal double Z { get; private set; }

        /// <summary>
        /// Rebuilt from the current properties on each call, so after the selector changes
        /// PlacementOptions, the coordinate fields appear or disappear the next time the fields are
        /// requested.
        /// </summary>
        protected override Task<IEnumerable<IInputDescriptor>> GetInputFieldsCoreAsync(bool invalidation)
        {
            List<IInputDescriptor> inputFields =
            [
                new SelectorDescriptor(InputFieldId.PlacementOptionsId)
                {
                    // The selected value is the enum member name, which matches the option values
                    // ConvertEnumToOptions produces and ParsePlacementOption reads back.
                    Title = "Exchange Placement",
                    Selected = [PlacementOptions.ToString()],
                    Options = Utilities.ConvertEnumToOptions<ExchangePlacementOptions>(),
                }
            ];

            if (PlacementOptions == ExchangePlacementOptions.LoadWithCustomPosition)
            {
                // X.ToString() and the later double.TryParse both use the current culture, so a
                // value like 1,5 round-trips under a comma-decimal culture.
                inputFields.Add(new TextFieldDescriptor(InputFieldId.XCoordinateId) { Title = "X:", Value = X.ToString(), InlineTitle = true, TextFieldType = TextFieldType.Number });
                inputFields.Add(new TextFieldDescriptor(InputFieldId.YCoordinateId) { Title = "Y:", Value = Y.ToString(), InlineTitle = true, TextFieldType = TextFieldType.Number });
                inputFields.Add(new TextFieldDescriptor(InputFieldId.ZCoordinateId) { Title = "Z:", Value = Z.ToString(), InlineTitle = true, TextFieldType = TextFieldType.Number });
                inputFields.Add(new TypographyDescriptor(InputFieldId.XYZInfo) { Title = "Value unit should align with document's display length unit", Variant = TypographyVariant.CaptionMedium });
            }

            return Task.FromResult<IEnumerable<IInputDescriptor>>(inputFields);
        }

        /// <inheritdoc/>
        protected override Task<CustomInputContent> GetInputContentCoreAsync(string inputId)
        {
            // No input fields setting as image viewer       
            return Task.FromResult(new CustomInputContent(MimeType.Null, null));
        }

        /// <summary>
        /// These ids tie each descriptor built in GetInputFieldsCoreAsync to its branch in
        /// HandleInputUpdatedCoreAsync; changing one without the other stops that field's edits
        /// from being stored.
        /// </summary>
        private static class InputFieldId
        {
            /// <summary>
            /// <see cref="SelectorDescriptor"/> - Which placement type
            /// </summary>
            public const string PlacementOptionsId = "placement-options-selector";

            /// <summary>
            /// Typography - XYZ value information
            /// </summary>
            public const string XYZInfo = "xyz-info";

            /// <summary>
            /// <see cref="TextFieldDescriptor"/> - Load X coordinate
            /// </summary>
            public const string XCoordinateId = "x-input";
            /// <summary>
            /// <see cref="TextFieldDescriptor"/> - Load Y coordinate
            /// </summary>
            public const string YCoordinateId = "y-input";
            /// <summary>
            /// <see cref="TextFieldDescriptor"/> - Load Z coordinate
            /// </summary>
            public const string ZCoordinateId = "z-input";

        }

        /// <summary>
        /// Updates only the property behind the edited field and always returns true; descriptors
        /// with an unknown id or of an unexpected type are ignored.
        /// </summary>
        protected override Task<bool> HandleInputUpdatedCoreAsync(IInputDescriptor descriptor)
        {
            switch (descriptor.Id)
            {
                case InputFieldId.PlacementOptionsId:

                    if (descriptor is not SelectorDescriptor selector)
                        break;

                    // Only the first selection counts; an empty or null selection leaves
                    // PlacementOptions unchanged.
                    var firstSelection = selector.Selected?.FirstOrDefault();

                    if (firstSelection == null) break;

                    // A value that is not an enum name becomes LoadInOrigin instead of failing.
                    PlacementOptions = ParsePlacementOption(firstSelection);

                    break;
                case InputFieldId.XCoordinateId:
                    {
                        if (descriptor is not TextFieldDescriptor xText)
                            break;

                        // When the text doesn't parse, TryParse sets n to 0, so clearing the field
                        // or typing 'abc' moves X to 0.
                        double.TryParse(xText.Value, out double n);
                        X = n;
                    }

                    break;
                case InputFieldId.YCoordinateId:
                    {
                        if (descriptor is not TextFieldDescriptor yText)
                            break;

                        // Same rule as X: unparsable text gives 0.
                        double.TryParse(yText.Value, out double n);
                        Y = n;
                    }

                    break;
                case InputFieldId.ZCoordinateId:
                    {
                        if (descriptor is not TextFieldDescriptor zText)
                            break;

                        // Same rule as X: unparsable text gives 0.
                        double.TryParse(zText.Value, out double n);
                        Z = n;
                    }

                    break;
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// On commit, builds a fresh ExchangeImportDetails from the form's properties and persists
        /// it as the next default; on cancel, readers of Utilities.ExchangePlacementDetails see
        /// null.
        /// </summary>
        protected override Task HandleFormSubmissionCoreAsync(bool commit)
        {
            if (commit)
            {
                Utilities.ExchangePlacementDetails = new ExchangeImportDetails()
                {
                    ExchangePlacementOptions = PlacementOptions
                };

                if (PlacementOptions == ExchangePlacementOptions.LoadWithCustomPosition)
                {
                    Utilities.ExchangePlacementDetails.ExchangePlacementOptions = ExchangePlacementOptions.LoadWithCustomPosition;
                    
                    // The form's coordinates are stored only in this branch; the world-centre and
                    // model-centre branches leave ExchangePlacement unset.
                    Utilities.ExchangePlacementDetails.ExchangePlacement = new Point3D(X, Y, Z);
                }
                else if (PlacementOptions == ExchangePlacementOptions.LoadInWorldCenter)
                {
                    Utilities.ExchangePlacementDetails.ExchangePlacementOptions = ExchangePlacementOptions.LoadInWorldCenter;
                }
                else if (PlacementOptions == ExchangePlacementOptions.LoadInModelCenter)
                {
                    Utilities.ExchangePlacementDetails.ExchangePlacementOptions = ExchangePlacementOptions.LoadInModelCenter;
                }
                else
                {
                    // Reached for LoadInOrigin and for any value not matched above, and it stores
                    // an explicit zero point, e.g. LoadInOrigin gives ExchangePlacement (0, 0, 0).
                    Utilities.ExchangePlacementDetails.ExchangePlacementOptions = ExchangePlacementOptions.LoadInOrigin;
                    Utilities.ExchangePlacementDetails.ExchangePlacement = new Point3D(0, 0, 0);
                }

                // Runs after the details are fully filled, because
                // SaveDefaultExchangeImportDetails stores whatever ExchangePlacementDetails holds
                // at that moment.
                Utilities.SaveDefaultExchangeImportDetails();
            }
            else
            {
                Utilities.ExchangePlacementDetails = null;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Enum.TryParse here is case-sensitive and also accepts numeric strings; e.g.
        /// 'LoadInModelCenter' gives that option, while 'Unknown' falls back to LoadInOrigin.
        /// </summary>
        private static ExchangePlacementOptions ParsePlacementOption(string input)
        {
            var success = Enum.TryParse<ExchangePlacementOptions>(input, out var placementOption);

            if (!success)
                return ExchangePlacementOptions.LoadInOrigin;

            return placementOption;
        }
    }
}
