/*
 * Collects how an exchange should be placed when it is loaded, and hands that choice to the static
 * Helper.Utilities state. The constructor seeds PlacementOptions and X, Y and Z from the saved
 * preference. GetInputFieldsCoreAsync builds the selector, the optional coordinate fields and a
 * note from that state, and HandleInputUpdatedCoreAsync writes each edited field back into it.
 * HandleFormSubmissionCoreAsync turns the state into Helper.Utilities.ExchangePlacementDetails,
 * persisting it on commit and clearing it on cancel. Field building and submission read the same
 * properties, so what is submitted is what was last shown or typed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.CustomForm;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using InventorConnector.CADFramework.Models;
using InventorConnector.Helper;
using InventorConnector.Enum;

namespace InventorConnector.CustomForm
{
    internal class AdvancedLoadForm : BaseCustomForm
    {
        private readonly ICustomFormDataSource dataSource;

        /// <summary>
        /// Current placement selection; initialized from <see cref="Helper.Utilities.GetDefaultExchangeImportDetails"/> so the form and host plugin match the last saved preference.
        /// </summary>
        internal ExchangePlacementOptions PlacementOptions { get; private set; } = ExchangePlacementOptions.InventorOriginToExchangeOrigin;

        internal AdvancedLoadForm(string formId, ICustomFormDataSource dataSource) : base(formId)
        {
            this.dataSource = dataSource;

            // The saved details supply the starting selection. Coordinates are restored only when
            // the saved option is PlaceExchangeOriginAtXYZ and carries a point; for any other
            // saved option X, Y and Z stay at 0.
            var savedPlacementDetails = Helper.Utilities.GetDefaultExchangeImportDetails();
            if (savedPlacementDetails != null)
            {
                PlacementOptions = savedPlacementDetails.ExchangePlacementOptions;
                if (savedPlacementDetails.ExchangePlacementOptions == ExchangePlacementOptions.PlaceExchangeOriginAtXYZ
                    && savedPlacementDetails.ExchangePlacement != null)
                {
                    X = savedPlacementDetails.ExchangePlacement.X;
                    Y = savedPlacementDetails.ExchangePlacement.Y;
                    Z = savedPlacementDetails.ExchangePlacement.Z;
                }
            }
        }

        /// <summary>
        /// Always true, so the host may commit whatever is entered; by then any unparsable
        /// coordinate has already become 0.
        /// </summary>
        public override bool IsReadyToCommit => true; 

        internal double X { get; private set; }
        internal double Y { get; private set; }
        internal double Z { get; private set; }

        /// <summary>
        /// These ids tie each descriptor built in GetInputFieldsCoreAsync to its case in
        /// HandleInputUpdatedCoreAsync. Renaming one side without the other makes edits to that
        /// field go unnoticed. The caption and note ids have no case there.
        /// </summary>
        private static class InputFieldId
        {
            public const string PlacementOptionsId = "placement-options-selector";
            public const string XYZInfo = "xyz-info";
            public const string XCoordinateId = "x-input";
            public const string YCoordinateId = "y-input";
            public const string ZCoordinateId = "z-input";
            public const string GeometryTypeNote = "Geometry-Type-Note";
        }

        protected override Task<IEnumerable<IInputDescriptor>> GetInputFieldsCoreAsync(bool invalidation)
        {
            var inputDescriptors = new List<IInputDescriptor>
            {
                 new SelectorDescriptor(InputFieldId.PlacementOptionsId)
                 {
                     // Option ids are the enum member names that ConvertEnumToOptions produces,
                     // and Selected uses PlacementOptions.ToString(). The same name therefore
                     // round-trips through ParsePlacementOption when the user picks another
                     // option.
                     Title = "Exchange Placement",
                     Selected = [PlacementOptions.ToString()],
                     Options = Helper.Utilities.ConvertEnumToOptions<ExchangePlacementOptions>(),
                 },

            };

            // Coordinate inputs exist only for PlaceExchangeOriginAtXYZ. For the other options X,
            // Y and Z are neither shown nor edited, but they keep their last values in memory.
            if (PlacementOptions == ExchangePlacementOptions.PlaceExchangeOriginAtXYZ)
            {
                inputDescriptors.Add(new TextFieldDescriptor(InputFieldId.XCoordinateId)
                {
                    Title = $"X:",
                    Value = $"{X}",
                    InlineTitle = true,
                    TextFieldType = TextFieldType.Number
                });
                inputDescriptors.Add(new TextFieldDescriptor(InputFieldId.YCoordinateId)
                {
                    Title = $"Y:",
                    Value = $"{Y}",
                    InlineTitle = true,
                    TextFieldType = TextFieldType.Number
                });
                inputDescriptors.Add(new TextFieldDescriptor(InputFieldId.ZCoordinateId)
                {
                    Title = $"Z:",
                    Value = $"{Z}",
                    InlineTitle = true,
                    TextFieldType = TextFieldType.Number
                });
                inputDescriptors.Add(new TypographyDescriptor(InputFieldId.XYZInfo)
                {
                    Title = "Value unit should align with document's display length unit",
                    Variant = TypographyVariant.CaptionMedium
                });
            }
            // Added for every option, after the coordinate fields when those are present.
            inputDescriptors.Add(new AlertDescriptor(InputFieldId.GeometryTypeNote)
            {
                Severity = AlertColor.Info,
                Title = "Placement options apply only to BRep geometry. Primitives load at their default location.",
            });

            return Task.FromResult<IEnumerable<IInputDescriptor>>(inputDescriptors);
        }

        protected override Task<CustomInputContent> GetInputContentCoreAsync(string inputId)
        {
            // No field here carries binary content, so every inputId gets a payload with a null
            // MimeType and null bytes.
            return Task.FromResult(new CustomInputContent(MimeType.Null, (byte[])null));
        }

        protected override Task<bool> HandleInputUpdatedCoreAsync(IInputDescriptor descriptor)
        {
            switch (descriptor.Id)
            {
                case InputFieldId.PlacementOptionsId:
                    if (descriptor is SelectorDescriptor selectorDescriptor)
                    {
                        // Only the first selected entry counts; a null or empty selection leaves
                        // PlacementOptions unchanged.
                        string? value = selectorDescriptor.Selected?.FirstOrDefault();
                        if (value != null)
                        {
                            PlacementOptions = ParsePlacementOption(value);
                        }
                    }
                    break;
                case InputFieldId.XCoordinateId:
                    if (descriptor is TextFieldDescriptor textFieldDescriptorX)
                    {
                        // The TryParse result is ignored: on failure the out value is 0, so text
                        // such as "abc" sets X to 0. Parsing follows the current culture, so the
                        // decimal separator depends on the user's settings.
                        double.TryParse(textFieldDescriptorX.Value, out var doubleX);
                        X = doubleX;
                    }
                    break;
                case InputFieldId.YCoordinateId:
                    if (descriptor is TextFieldDescriptor textFieldDescriptorY)
                    {
                        double.TryParse(textFieldDescriptorY.Value, out var doubleY);
                        Y = doubleY;
                    }
                    break;
                case InputFieldId.ZCoordinateId:
                    if (descriptor is TextFieldDescriptor textFieldDescriptorZ)
                    {
                        double.TryParse(textFieldDescriptorZ.Value, out var doubleZ);
                        Z = doubleZ;
                    }
                    break;
            }
            return Task.FromResult(true);
        }

        protected override Task HandleFormSubmissionCoreAsync(bool commit)
        {
            // Each commit replaces the static details with a new object rather than editing the
            // previous one, so no values from an earlier submission carry over.
            if (commit)
            {
                // add import details.
                Helper.Utilities.ExchangePlacementDetails = new ExchangeImportDetails
                {
                    ExchangePlacementOptions = PlacementOptions,
                };

                // Only this branch and the final origin branch assign ExchangePlacement. The
                // pick-point and relocate branches leave it at whatever a new
                // ExchangeImportDetails holds.
                if (PlacementOptions == ExchangePlacementOptions.PlaceExchangeOriginAtXYZ)
                {
                    Helper.Utilities.ExchangePlacementDetails.ExchangePlacementOptions =
                        ExchangePlacementOptions.PlaceExchangeOriginAtXYZ;
                    Helper.Utilities.ExchangePlacementDetails.ExchangePlacement = new Point3D(X, Y, Z);
                }
                else if(PlacementOptions == ExchangePlacementOptions.PlaceExchangePickPoint)
                {
                    Helper.Utilities.ExchangePlacementDetails.ExchangePlacementOptions = ExchangePlacementOptions.PlaceExchangePickPoint;
                }
                else if (PlacementOptions == ExchangePlacementOptions.RelocateExchange)
                {
                    Helper.Utilities.ExchangePlacementDetails.ExchangePlacementOptions =
                        ExchangePlacementOptions.RelocateExchange;
                }
                else
                {
                    // Reached for InventorOriginToExchangeOrigin and for any enum value not tested
                    // above; all of these are stored as origin-to-origin with the point 0, 0, 0.
                    Helper.Utilities.ExchangePlacementDetails.ExchangePlacementOptions =
                        ExchangePlacementOptions.InventorOriginToExchangeOrigin;
                    Helper.Utilities.ExchangePlacementDetails.ExchangePlacement = new Point3D(0.0,0.0,0.0);
                }

                // Persist so the next load keeps the same placement.
                Helper.Utilities.SaveDefaultExchangeImportDetails();
            }
            else
            {
                // Cancelling clears only the in-memory details. SaveDefaultExchangeImportDetails
                // is not called, so the preference stored by the last commit still seeds the next
                // form.
                Helper.Utilities.ExchangePlacementDetails = null;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Unrecognised text, such as a selection id that is not a member name, falls back to
        /// InventorOriginToExchangeOrigin.
        /// </summary>
        private static ExchangePlacementOptions ParsePlacementOption(string input)
        {
            if (!System.Enum.TryParse<ExchangePlacementOptions>(input, out var result))
            {
                return ExchangePlacementOptions.InventorOriginToExchangeOrigin;
            }

            return result;
        }
    }
}
