using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Media3D;
using Autodesk.DataExchange.SchemaObjects.Geometry;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using InventorConnector.Attributes;
using InventorConnector.CADFramework.Models;
using InventorConnector.Enum;
using Point3D = InventorConnector.CADFramework.Models.Point3D;

namespace InventorConnector.Helper
{
    /// <summary>
    /// Shared static state and helpers for the add-in: the Inventor application, the placement
    /// preference, enum-to-option conversion and the version string.
    /// </summary>
    internal static class Utilities
    {
        public static Inventor.Application inventorApplication;

        /// <summary>
        /// Default exchange placement for imports (persisted with add-in storage between sessions).
        /// Set to null after cancel/decline so the next load does not reuse a stale placement.
        /// </summary>
        public static ExchangeImportDetails ExchangePlacementDetails { get; set; }

        /// <summary>
        /// Add-in storage key for <see cref="ExchangeImportDetails"/> saved when the user accepts the advanced load form.
        /// </summary>
        private const string ExchangePlacementPreferenceKey = "ExchangePlacementPreference";

        /// <summary>
        /// Loads the user's last saved exchange placement from add-in storage, or the origin-to-origin default.
        /// </summary>
        public static ExchangeImportDetails GetDefaultExchangeImportDetails()
        {
            // A failed storage read is logged and falls back to the origin-to-origin default
            // instead of propagating.
            try
            {
                if (StandardAddInServer.Storage != null)
                {
                    var saved = StandardAddInServer.Storage.Get<ExchangeImportDetails>(ExchangePlacementPreferenceKey, true);
                    if (saved != null)
                    {
                        return saved;
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error(
                    $"Failed to read exchange placement preference: {ex.Message}",
                    nameof(GetDefaultExchangeImportDetails));
            }

            // Returned when there is no storage, nothing was saved, or the read failed.
            return new ExchangeImportDetails { ExchangePlacementOptions = ExchangePlacementOptions.InventorOriginToExchangeOrigin };
        }
    
        
        /// <summary>
        /// Converts enum to options
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <returns>A list of options</returns>
        public static List<LabeledOption> ConvertEnumToOptions<T>() where T : struct, IConvertible
        {
            // Each option's value is the enum member name. Its label is the first Description
            // attribute, or the name if there is none. Its tooltip is the first Tooltip
            // attribute's text, or null. Any exception is logged and gives an empty list, never a
            // partial one.
            try
            {
                var options = new List<LabeledOption>();

                foreach (T enumValue in System.Enum.GetValues(typeof(T)))
                {
                    FieldInfo field = enumValue.GetType().GetField(enumValue.ToString());
                    DescriptionAttribute[] descAttr = field.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
                    TooltipAttribute[] toolAttr = field.GetCustomAttributes(typeof(TooltipAttribute), false) as TooltipAttribute[];

                    string description = descAttr != null && descAttr.Length > 0 ? descAttr.First().Description : enumValue.ToString();
                    string tooltip = toolAttr != null && toolAttr.Length > 0 ? toolAttr.First().Text : null;

                    options.Add(new LabeledOption(enumValue.ToString() ?? "", description) { Tooltip = tooltip });
                }

                return options;
            }
            catch (Exception e)
            {
              
                    StandardAddInServer.Logger?.Error(e);
                
                return new List<LabeledOption>();
            }
        }

        /// <summary>
        /// Persists <see cref="ExchangePlacementDetails"/> to add-in storage so the next session reuses the same placement.
        /// </summary>
        public static void SaveDefaultExchangeImportDetails()
        {
            try
            {
                // Nothing is written when the placement was cleared to null (for example after a
                // cancel) or when storage is unavailable.
                if (ExchangePlacementDetails == null || StandardAddInServer.Storage == null)
                {
                    return;
                }

                StandardAddInServer.Storage.Add(ExchangePlacementPreferenceKey, ExchangePlacementDetails);
                // Add only stages the value. Save is needed so it survives to the next session.
                StandardAddInServer.Storage.Save();
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error(
                    $"Failed to save exchange placement preference: {ex.Message}",
                    nameof(SaveDefaultExchangeImportDetails));
            }
        }

        /// <summary>
        /// Current assembly version as MAJOR.MINOR.PATCH.
        /// <para/>
        /// Three sources are tried in strict priority order:
        /// <list type="bullet">
        ///   <item/>
        ///   <description>AssemblyInformationalVersion.</description>
        ///   <item/>
        ///   <description>AssemblyFileVersion.</description>
        ///   <item/>
        ///   <description>AssemblyName.Version, with a negative build treated as 0.</description>
        /// </list>
        /// </summary>
        public static string GetCurrentDllVersion3Part()
        {
            try
            {
                var asm = System.Reflection.Assembly.GetExecutingAssembly();
                if (asm is null)
                    return "0.0.0";

                string raw;

                // Try AssemblyInformationalVersion first, then AssemblyFileVersion.
                raw = GetAttributeValue<System.Reflection.AssemblyInformationalVersionAttribute>(asm, a => a.InformationalVersion);
                // A source is used only if it parses. A null parse falls through to the next
                // source.
                if (TryParse3Part(raw) is { } fromInfo && !string.IsNullOrEmpty(fromInfo))
                    return fromInfo;

                raw = GetAttributeValue<System.Reflection.AssemblyFileVersionAttribute>(asm, a => a.Version);
                if (TryParse3Part(raw) is { } fromFile && !string.IsNullOrEmpty(fromFile))
                    return fromFile;

                var name = asm.GetName();
                // Version.Build is -1 when only two parts were given. Math.Max maps this to 0, so
                // 2.1 becomes "2.1.0".
                if (name?.Version is { } v)
                    return $"{v.Major}.{v.Minor}.{Math.Max(0, v.Build)}";
            }
            catch { }
            // Also reached when reflection throws, so callers always get a three-part string.
            return "0.0.0";
        }

        /// <summary>
        /// Returns the selector's result for the first attribute of the type, or null when the
        /// assembly has none.
        /// </summary>
        private static string GetAttributeValue<TAttr>(System.Reflection.Assembly asm, Func<TAttr, string> selector)
            where TAttr : System.Attribute
        {
            var attrs = asm.GetCustomAttributes(typeof(TAttr), false);
            return attrs is { Length: > 0 } && attrs[0] is TAttr attr ? selector(attr) : null;
        }

        private static string TryParse3Part(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw)) return null;
            try
            {
                // Strip SemVer suffix (e.g. "-beta.1+9999999"), pad missing parts with "0" to
                // normalize 1-, 2-, 3-, and 4-part inputs to "MAJOR.MINOR.PATCH".
                var core = new string(raw.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
                if (string.IsNullOrWhiteSpace(core)) return null;
                // RemoveEmptyEntries drops empty segments, so "1..2" becomes ["1","2"] and gives
                // "1.2.0".
                var parts = core.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) return null;
                // A major part too large for int fails TryParse, and the whole string is rejected.
                if (!int.TryParse(parts[0], out int major) || major < 0) return null;
                int minor = 0, patch = 0;
                // A minor or patch too large for int becomes 0 instead of rejecting the version.
                if (parts.Length > 1 && !int.TryParse(parts[1], out minor)) minor = 0;
                if (parts.Length > 2 && !int.TryParse(parts[2], out patch)) patch = 0;
                if (minor < 0) minor = 0;
                if (patch < 0) patch = 0;
                return $"{major}.{minor}.{patch}";
            }
            catch { return null; }
        }
    }
}
