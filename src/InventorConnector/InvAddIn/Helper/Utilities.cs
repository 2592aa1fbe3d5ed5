/*
 * Static helpers for the add-in: shared state for the placement chosen on the load form, reading
 * and saving that choice as a default through StandardAddInServer.Storage, turning an enum into
 * selector options, and reading the assembly version as three numbers. ExchangePlacementDetails is
 * written by the load form and read by SaveDefaultExchangeImportDetails, so it must be set before
 * saving. Errors in storage, reflection or version parsing are logged or swallowed, and each
 * method then returns a fallback value.
 */
using Inventor;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using Inventor24CADUtility.Models;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;

namespace InvAddIn.Helper
{
    internal static class Utilities
    {
        public static Inventor.Application inventorApplication;

        /// <summary>
        /// Key used by both GetDefaultExchangeImportDetails and SaveDefaultExchangeImportDetails; a
        /// saved preference is only found again while the two share it.
        /// </summary>
        private const string ExchangePlacementPreferenceKey = "ExchangePlacementPreference";

        /// <summary>
        /// Holds details of exchange placement options chosen by user.
        /// </summary>
        public static ExchangeImportDetails ExchangePlacementDetails { get; set; }

        /// <summary>
        /// Returns import details with persisted exchange placement preference when available.
        /// Falls back to default placement (LoadInOrigin) when preference is missing or invalid.
        /// </summary>
        public static ExchangeImportDetails GetDefaultExchangeImportDetails()
        {
            try
            {
                // With no storage, or nothing stored under the key, control falls through to a
                // fresh LoadInOrigin default, so callers never get null.
                if (InventorConnector2027.StandardAddInServer.Storage != null)
                {
                    var savedDetails = InventorConnector2027.StandardAddInServer.Storage.Get<ExchangeImportDetails>(ExchangePlacementPreferenceKey, true);
                    if (savedDetails != null)
                    {
                        return savedDetails;
                    }
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger?.Error($"Failed to read exchange placement preference: {ex.Message}", nameof(GetDefaultExchangeImportDetails));
            }

            return new ExchangeImportDetails
            {
                ExchangePlacementOptions = ExchangePlacementOptions.LoadInOrigin
            };
        }

        /// <summary>
        /// Lists one option per enum value. The option value is the member name, the label is its
        /// Description attribute or else the name, and the tooltip is its Tooltip attribute or
        /// null. E.g. a member LoadInOrigin without attributes gives value and label
        /// 'LoadInOrigin'. Any reflection error is logged and gives an empty list.
        /// </summary>
        public static List<LabeledOption> ConvertEnumToOptions<T>() where T : struct, IConvertible
        {
            try
            {
                var options = new List<LabeledOption>();

                foreach (var enumValue in Enum.GetValues(typeof(T)))
                {
                    // Attributes sit on the enum's static field of the same name, so the field is
                    // looked up by the value's name.
                    var field = enumValue.GetType().GetField(enumValue.ToString());

                    var descriptionAttributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    var tooltipAttributes = (TooltipAttribute[])field.GetCustomAttributes(typeof(TooltipAttribute), false);

                    var description = descriptionAttributes != null && descriptionAttributes.Length > 0 ? descriptionAttributes.First().Description : enumValue.ToString();
                    var tooltip = tooltipAttributes != null && tooltipAttributes.Length > 0 ? tooltipAttributes.First().Text : null;

                    // Create a LabeledOption for each enum value
                    options.Add(new LabeledOption(enumValue.ToString(), description) { Tooltip = tooltip });
                }

                return options;
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger?.Error(ex);
                return [];
            }
        }

        /// <summary>
        /// Does nothing when there are no details or no storage; otherwise it passes the details to
        /// Storage.Add under the key, then calls Save, and logs any failure instead of throwing.
        /// </summary>
        public static void SaveDefaultExchangeImportDetails()
        {
            try
            {
                if (ExchangePlacementDetails == null || InventorConnector2027.StandardAddInServer.Storage == null)
                {
                    return;
                }

                InventorConnector2027.StandardAddInServer.Storage.Add(ExchangePlacementPreferenceKey, ExchangePlacementDetails);
                InventorConnector2027.StandardAddInServer.Storage.Save();
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger?.Error($"Failed to save exchange placement preference: {ex.Message}", nameof(SaveDefaultExchangeImportDetails));
            }
        }

        /// <summary>
        /// Returns current exchange plugin version (3-part) using the properties system, which survives trimming/single-file.
        /// Source of truth: csproj fields Version and FileVersion.
        /// Fallback: AssemblyName.Version major.minor.build.
        /// </summary>
        public static string GetCurrentDllVersion3Part()
        {
            try
            {
                // Tries three version sources in order and returns the first one that yields a
                // version; any exception ends the search with '0.0.0'.
                var asm = Assembly.GetExecutingAssembly();
                if (asm == null) return "0.0.0";

                // 1) Prefer informational version -> ensures parity with csproj FileVersionM minus revision.
                var info = GetAttributeValue<AssemblyInformationalVersionAttribute>(asm, a => a.InformationalVersion);
                var parsed = TryParse3Part(info);
                if (!string.IsNullOrEmpty(parsed)) return parsed;

                // 2) Then file version attr.
                var fileVersion = GetAttributeValue<AssemblyFileVersionAttribute>(asm, a => a.Version);
                parsed = TryParse3Part(fileVersion);
                if (!string.IsNullOrEmpty(parsed)) return parsed;

                // 3) Finally the AssemblyName.Version.
                var name = asm.GetName();
                var v = name?.Version;
                // Version.Build is -1 when the build part isn't set, so Math.Max turns, e.g.,
                // version 2.5 into '2.5.0'.
                if (v != null)
                    return $"{v.Major}.{v.Minor}.{Math.Max(0, v.Build)}";
            }
            catch (Exception)
            {
                // ignore
            }

            return "0.0.0"; // final fallback
        }

        /// <summary>
        /// Reads the first attribute of the given type, or returns null when the assembly has none.
        /// </summary>
        private static string GetAttributeValue<TAttr>(Assembly asm, Func<TAttr, string> selector)
            where TAttr : Attribute
        {
            var attrs = asm.GetCustomAttributes(typeof(TAttr), false);
            if (attrs != null && attrs.Length > 0)
                return selector((TAttr)attrs[0]);

            return null;
        }

        /// <summary>
        /// Keeps the leading digits and dots and normalises them to major.minor.build:
        /// '1.4.2-beta+abc' gives '1.4.2', '3.1' gives '3.1.0', '7' gives '7.0.0', and 'v1.2' gives
        /// null because it starts with a letter.
        /// </summary>
        private static string TryParse3Part(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw)) return null;
            try
            {
                // Extract leading major.minor.build numeric chars
                var prefix = new string(raw.TakeWhile(vv => char.IsDigit(vv) || vv == '.').ToArray());
                if (string.IsNullOrWhiteSpace(prefix)) return null;
                // Empty pieces are dropped, so '1..2' reads as major 1 and minor 2 and gives
                // '1.2.0'; parts beyond the third are ignored.
                var parts = prefix.Split('.', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) return null;

                // A major part too large for int makes the whole result null, while an oversized
                // minor or build part is simply taken as 0.
                if (!int.TryParse(parts[0], out int maj) || maj < 0) return null;
                int min = 0; if (parts.Length > 1 && !int.TryParse(parts[1], out min)) min = 0;
                if (min < 0) min = 0;
                int build = 0; if (parts.Length > 2 && !int.TryParse(parts[2], out build)) build = 0;
                if (build < 0) build = 0;

                return $"{maj}.{min}.{build}";
            }
            catch { return null; }
        }
    }
}
