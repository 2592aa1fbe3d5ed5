/*
 * Exposes schema text for unit identifiers from watts per square foot through yards as static
 * string properties, each looking up one fixed key through the class's shared ResourceManager with
 * the shared resourceCulture. Each getter calls GetString on every read and holds no value of its
 * own, so the result follows whatever culture resourceCulture holds at that moment. Property names
 * are the resource keys with dots, colon and hyphen turned into underscores.
 */
namespace Autodesk.DataExchange.Resources.Properties {
    internal partial class SchemasResource {
        
        /// <summary>
        /// Example: the key autodesk.unit.unit:wattsPerSquareFoot-1.0.0 yields this name by
        /// replacing the two dots, the colon and the version's dots and hyphen with underscores.
        /// ResourceManager.GetString returns null when no resource has that key, so a missing entry
        /// reaches callers as null rather than an exception.
        /// </summary>
        internal static string autodesk_unit_unit_wattsPerSquareFoot_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareFoot-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_wattsPerSquareFoot_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareFoot-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_wattsPerSquareFoot_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareFoot-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Draft entries use the literal suffix -draft in place of a version number, so the key
        /// ends in -draft and the property name in _draft.
        /// </summary>
        internal static string autodesk_unit_unit_wattsPerSquareFoot_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareFoot-draft", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_wattsPerSquareMeter_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareMeter-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_wattsPerSquareMeter_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareMeter-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_wattsPerSquareMeter_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareMeter-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_wattsPerSquareMeter_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareMeter-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// wattsPerSquareMeterKelvin is a separate key from wattsPerSquareMeter, because GetString
        /// matches the whole resource name and not a prefix.
        /// </summary>
        internal static string autodesk_unit_unit_wattsPerSquareMeterKelvin_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareMeterKelvin-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_wattsPerSquareMeterKelvin_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareMeterKelvin-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_wattsPerSquareMeterKelvin_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareMeterKelvin-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_wattsPerSquareMeterKelvin_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:wattsPerSquareMeterKelvin-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// The webers group has only 1.0.0, 2.0.0 and draft, with no 1.0.1 property, so code that
        /// builds a property or key from a version must not assume every unit offers the same set.
        /// </summary>
        internal static string autodesk_unit_unit_webers_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:webers-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_webers_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:webers-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_webers_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:webers-draft", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_yards_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:yards-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_yards_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:yards-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_unit_unit_yards_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:yards-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// A new unit version needs its own property whose string literal equals the resource key
        /// exactly, since a mistyped literal shows up only as a null at run time.
        /// </summary>
        internal static string autodesk_unit_unit_yards_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:yards-draft", resourceCulture);
            }
        }
    }
}
