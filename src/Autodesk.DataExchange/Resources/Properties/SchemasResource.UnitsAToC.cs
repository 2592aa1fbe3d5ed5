/*
 * Serves unit entries kept in the class's resources as read-only static string properties, one
 * property per resource key. Each getter passes a fixed key of the form
 * "autodesk.unit.unit:<unit>-<version>" to ResourceManager.GetString together with
 * resourceCulture, and returns the result unchanged, with no caching, parsing or checking in
 * between. Every property reads through the same ResourceManager and resourceCulture, so a change
 * to that culture changes what all of them return. No getter depends on another, so they can be
 * read in any order once the resource manager is usable.
 */
namespace Autodesk.DataExchange.Resources.Properties {
    internal partial class SchemasResource {
    
        /// <summary>
        /// The property name comes from the key by turning each '.', ':' and '-' into '_'. For
        /// example, "autodesk.unit.unit:acres-2.0.0" becomes autodesk_unit_unit + '_' + acres + '_'
        /// + 2_0_0, giving autodesk_unit_unit_acres_2_0_0. The mapping only works one way, because
        /// an underscore in a name may stand for any of the three characters. When adding an
        /// accessor, copy the key exactly from the resources rather than rebuilding it from the
        /// property name.
        /// </summary>
        internal static string autodesk_unit_unit_acres_2_0_0 {
            get {
                // The key is a plain string literal, so the compiler never checks it against the
                // resource set. A misspelt key still builds and only shows at run time, as
                // whatever GetString yields for a name it cannot find. GetString runs on every
                // read, so nothing is held in a field between calls.
                return ResourceManager.GetString("autodesk.unit.unit:acres-2.0.0", resourceCulture);
            }
        }
        /// <summary>
        /// In the key, "draft" takes the place of the three-part version number, so the name ends
        /// in _draft instead of three digit groups. It is a separate resource entry from
        /// acres-2.0.0, and the two getters can return different strings. For acres, only the 2.0.0
        /// and draft variants are declared among these accessors.
        /// </summary>
        internal static string autodesk_unit_unit_acres_draft {
            get {
                // The same pattern as the 2.0.0 getter, with only the version part of the key
                // changed. Keep the version suffix of the name and the key in step, or a property
                // will quietly serve another version's entry.
                return ResourceManager.GetString("autodesk.unit.unit:acres-draft", resourceCulture);
            }
        }
        /// <summary>
        /// The key keeps the unit's camel casing exactly as in the name, "ampereHours" with a
        /// capital H, so any new key copied in should keep its capitals intact. ampereHours has
        /// 1.0.0, 2.0.0 and draft entries here, each a separate resource read through its own
        /// property.
        /// </summary>
        internal static string autodesk_unit_unit_ampereHours_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:ampereHours-1.0.0", resourceCulture);
            }
        }
        /// <summary>
        /// A version maps digit group by digit group: "2.0.0" becomes 2_0_0. The major version is
        /// therefore readable from the property name, which helps when choosing between the 1.0.0
        /// and 2.0.0 getters of one unit.
        /// </summary>
        internal static string autodesk_unit_unit_ampereHours_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:ampereHours-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_ampereHours_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:ampereHours-draft", resourceCulture);
            }
        }
        /// <summary>
        /// ampereHours, amperes and ampereSeconds share the "ampere" prefix, and their names differ
        /// only after it. Picking an accessor by prefix or by autocomplete can land on the wrong
        /// unit, so check the full segment before the version.
        /// </summary>
        internal static string autodesk_unit_unit_amperes_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:amperes-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_amperes_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:amperes-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_amperes_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:amperes-draft", resourceCulture);
            }
        }
        /// <summary>
        /// ampereSeconds follows amperes, keeping the variants of each unit together. Its 1.0.0,
        /// 2.0.0 and draft getters each read their own key and share nothing but the resource
        /// manager and culture.
        /// </summary>
        internal static string autodesk_unit_unit_ampereSeconds_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:ampereSeconds-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_ampereSeconds_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:ampereSeconds-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_ampereSeconds_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:ampereSeconds-draft", resourceCulture);
            }
        }
        /// <summary>
        /// arcminutes is declared only with 1.0.0 and 2.0.0; no draft or 1.0.1 accessor appears for
        /// it here. A caller that builds property names from a version string cannot assume every
        /// unit has the same set of variants.
        /// </summary>
        internal static string autodesk_unit_unit_arcminutes_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:arcminutes-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_arcminutes_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:arcminutes-2.0.0", resourceCulture);
            }
        }
        /// <summary>
        /// arcseconds has the same two versions as arcminutes, 1.0.0 and 2.0.0. Its keys differ
        /// from arcminutes only in the unit segment, so a slip in that segment returns the other
        /// angle unit's entry without any error.
        /// </summary>
        internal static string autodesk_unit_unit_arcseconds_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:arcseconds-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_arcseconds_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:arcseconds-2.0.0", resourceCulture);
            }
        }
        /// <summary>
        /// atmospheres is the first unit here with a patch version, so its variants are 1.0.0,
        /// 1.0.1, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_unit_atmospheres_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:atmospheres-1.0.0", resourceCulture);
            }
        }
        /// <summary>
        /// 1.0.1 is its own key, distinct from 1.0.0, and both stay readable. Nothing in these
        /// getters picks the newest version for a caller; whoever reads them must name the exact
        /// version wanted.
        /// </summary>
        internal static string autodesk_unit_unit_atmospheres_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:atmospheres-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_atmospheres_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:atmospheres-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_atmospheres_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:atmospheres-draft", resourceCulture);
            }
        }
        /// <summary>
        /// bars has the full set of four variants: 1.0.0, 1.0.1, 2.0.0 and draft. Each variant is
        /// fetched independently, so a missing entry for one does not affect the others.
        /// </summary>
        internal static string autodesk_unit_unit_bars_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:bars-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_bars_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:bars-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_bars_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:bars-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_bars_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:bars-draft", resourceCulture);
            }
        }
        /// <summary>
        /// The britishThermalUnits group begins here and runs through many compound units. The unit
        /// segment of key and name grows with the compound, but the key-to-name mapping stays the
        /// same.
        /// </summary>
        internal static string autodesk_unit_unit_britishThermalUnits_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnits-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnits_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnits-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnits_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnits-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnits_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnits-draft", resourceCulture);
            }
        }
        /// <summary>
        /// "PerDegreeFahrenheit" is written as one camel-case segment in both key and name, with no
        /// separators inside it. Only the separators before and after the unit segment become
        /// underscores.
        /// </summary>
        internal static string autodesk_unit_unit_britishThermalUnitsPerDegreeFahrenheit_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerDegreeFahrenheit-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerDegreeFahrenheit_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerDegreeFahrenheit-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerDegreeFahrenheit_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerDegreeFahrenheit-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerDegreeFahrenheit_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerDegreeFahrenheit-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHour_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHour-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHour_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHour-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHour_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHour-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHour_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHour-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourCubicFoot_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourCubicFoot-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourCubicFoot_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourCubicFoot-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourCubicFoot_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourCubicFoot-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourCubicFoot_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourCubicFoot-draft", resourceCulture);
            }
        }
        /// <summary>
        /// Long compound segments such as britishThermalUnitsPerHourFootDegreeFahrenheit differ
        /// from neighbours such as britishThermalUnitsPerHourSquareFootDegreeFahrenheit only in the
        /// middle. When editing, compare the key literal with the property name in full rather than
        /// by its start or end.
        /// </summary>
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourFootDegreeFahrenheit_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourFootDegreeFahrenheit-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourFootDegreeFahrenheit_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourFootDegreeFahrenheit-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourFootDegreeFahrenheit_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourFootDegreeFahrenheit-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourFootDegreeFahrenheit_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourFootDegreeFahrenheit-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourSquareFoot_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourSquareFoot-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourSquareFoot_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourSquareFoot-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourSquareFoot_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourSquareFoot-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourSquareFoot_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourSquareFoot-draft", resourceCulture);
            }
        }
        /// <summary>
        /// This unit has the four-variant pattern of 1.0.0, 1.0.1, 2.0.0 and draft. Its keys are
        /// the longest in this set, but lookup treats them like any other name passed to GetString.
        /// </summary>
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourSquareFootDegreeFahrenheit_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourSquareFootDegreeFahrenheit-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourSquareFootDegreeFahrenheit_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourSquareFootDegreeFahrenheit-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourSquareFootDegreeFahrenheit_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourSquareFootDegreeFahrenheit-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerHourSquareFootDegreeFahrenheit_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerHourSquareFootDegreeFahrenheit-draft", resourceCulture);
            }
        }
        /// <summary>
        /// britishThermalUnitsPerPound and britishThermalUnitsPerPoundDegreeFahrenheit are separate
        /// units with separate keys. Neither getter falls back to the other when a resource is
        /// absent.
        /// </summary>
        internal static string autodesk_unit_unit_britishThermalUnitsPerPound_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerPound-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerPound_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerPound-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerPound_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerPound-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerPound_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerPound-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerPoundDegreeFahrenheit_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerPoundDegreeFahrenheit-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerPoundDegreeFahrenheit_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerPoundDegreeFahrenheit-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerPoundDegreeFahrenheit_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerPoundDegreeFahrenheit-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerPoundDegreeFahrenheit_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerPoundDegreeFahrenheit-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerSecond_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerSecond-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerSecond_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerSecond-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerSecond_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerSecond-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerSecond_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerSecond-draft", resourceCulture);
            }
        }
        /// <summary>
        /// britishThermalUnitsPerSquareFoot is declared with only 1.0.0 and 2.0.0. The next unit,
        /// britishThermalUnitsPerSquareFootDegreeFahrenheit, adds a draft getter but has no 1.0.1
        /// among these accessors, so the set of variants is decided unit by unit.
        /// </summary>
        internal static string autodesk_unit_unit_britishThermalUnitsPerSquareFoot_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerSquareFoot-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerSquareFoot_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerSquareFoot-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerSquareFootDegreeFahrenheit_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerSquareFootDegreeFahrenheit-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerSquareFootDegreeFahrenheit_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerSquareFootDegreeFahrenheit-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_britishThermalUnitsPerSquareFootDegreeFahrenheit_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:britishThermalUnitsPerSquareFootDegreeFahrenheit-draft", resourceCulture);
            }
        }
        /// <summary>
        /// calories and caloriesPerSecond each have 1.0.0, 1.0.1, 2.0.0 and draft. The getters for
        /// one unit share their key prefix up to the '-' that comes before the version.
        /// </summary>
        internal static string autodesk_unit_unit_calories_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:calories-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_calories_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:calories-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_calories_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:calories-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_calories_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:calories-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_caloriesPerSecond_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:caloriesPerSecond-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_caloriesPerSecond_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:caloriesPerSecond-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_caloriesPerSecond_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:caloriesPerSecond-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_caloriesPerSecond_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:caloriesPerSecond-draft", resourceCulture);
            }
        }
        /// <summary>
        /// candelas and candelasPerSquareFoot each have 1.0.0, 2.0.0 and draft, with no 1.0.1.
        /// </summary>
        internal static string autodesk_unit_unit_candelas_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelas-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_candelas_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelas-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_candelas_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelas-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_candelasPerSquareFoot_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelasPerSquareFoot-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_candelasPerSquareFoot_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelasPerSquareFoot-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_candelasPerSquareFoot_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelasPerSquareFoot-draft", resourceCulture);
            }
        }
        /// <summary>
        /// candelasPerSquareMeter has a 1.0.1 entry that candelasPerSquareFoot lacks, so code that
        /// reads the 1.0.1 variant must not assume a matching imperial counterpart exists here.
        /// </summary>
        internal static string autodesk_unit_unit_candelasPerSquareMeter_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelasPerSquareMeter-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_candelasPerSquareMeter_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelasPerSquareMeter-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_candelasPerSquareMeter_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelasPerSquareMeter-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_candelasPerSquareMeter_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:candelasPerSquareMeter-draft", resourceCulture);
            }
        }
        /// <summary>
        /// celsius and celsiusInterval are distinct units with distinct keys, and each has its own
        /// four variants. Reading one in place of the other returns a different resource entry and
        /// raises no error.
        /// </summary>
        internal static string autodesk_unit_unit_celsius_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsius-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsius_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsius-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsius_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsius-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsius_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsius-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsiusInterval_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusInterval-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsiusInterval_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusInterval-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsiusInterval_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusInterval-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsiusInterval_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusInterval-draft", resourceCulture);
            }
        }
        /// <summary>
        /// celsiusPerHour, celsiusPerMinute and celsiusPerSecond are each declared with only 1.0.0
        /// and 2.0.0, with no draft getter. Their keys differ only in the time word after
        /// "celsiusPer".
        /// </summary>
        internal static string autodesk_unit_unit_celsiusPerHour_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusPerHour-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsiusPerHour_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusPerHour-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsiusPerMinute_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusPerMinute-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsiusPerMinute_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusPerMinute-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsiusPerSecond_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusPerSecond-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_celsiusPerSecond_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:celsiusPerSecond-2.0.0", resourceCulture);
            }
        }
        /// <summary>
        /// centimeters has 1.0.0, 1.0.1, 2.0.0 and draft, as does centimetersPerMinute after it.
        /// </summary>
        internal static string autodesk_unit_unit_centimeters_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimeters-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimeters_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimeters-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimeters_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimeters-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimeters_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimeters-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersPerMinute_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersPerMinute-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersPerMinute_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersPerMinute-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersPerMinute_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersPerMinute-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersPerMinute_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersPerMinute-draft", resourceCulture);
            }
        }
        /// <summary>
        /// centimetersToTheFourthPower and centimetersToTheSixthPower spell the exponent out as a
        /// word inside the unit segment. The key literal must use the same spelling for the lookup
        /// to find its entry.
        /// </summary>
        internal static string autodesk_unit_unit_centimetersToTheFourthPower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersToTheFourthPower-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersToTheFourthPower_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersToTheFourthPower-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersToTheFourthPower_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersToTheFourthPower-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersToTheFourthPower_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersToTheFourthPower-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersToTheSixthPower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersToTheSixthPower-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersToTheSixthPower_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersToTheSixthPower-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersToTheSixthPower_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersToTheSixthPower-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centimetersToTheSixthPower_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centimetersToTheSixthPower-draft", resourceCulture);
            }
        }
        /// <summary>
        /// centipoises has the four-variant pattern; each getter is independent and holds no state
        /// of its own.
        /// </summary>
        internal static string autodesk_unit_unit_centipoises_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centipoises-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centipoises_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centipoises-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centipoises_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centipoises-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_centipoises_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:centipoises-draft", resourceCulture);
            }
        }
        /// <summary>
        /// circularMils has 1.0.0, 2.0.0 and draft, with no 1.0.1.
        /// </summary>
        internal static string autodesk_unit_unit_circularMils_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:circularMils-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_circularMils_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:circularMils-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_circularMils_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:circularMils-draft", resourceCulture);
            }
        }
        /// <summary>
        /// coulombs follows the same three-variant pattern as circularMils. The result of every
        /// read comes straight from GetString under the shared culture.
        /// </summary>
        internal static string autodesk_unit_unit_coulombs_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:coulombs-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_coulombs_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:coulombs-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_coulombs_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:coulombs-draft", resourceCulture);
            }
        }
        /// <summary>
        /// cubicCentimeters and cubicFeet each have 1.0.0, 1.0.1, 2.0.0 and draft. The "cubic"
        /// prefix belongs to the unit segment, so it sits between the ':' and the '-' of the key.
        /// </summary>
        internal static string autodesk_unit_unit_cubicCentimeters_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicCentimeters-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicCentimeters_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicCentimeters-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicCentimeters_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicCentimeters-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicCentimeters_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicCentimeters-draft", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicFeet_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeet-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicFeet_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeet-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicFeet_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeet-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicFeet_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeet-draft", resourceCulture);
            }
        }
        /// <summary>
        /// cubicFeetPerHour has 1.0.0, 2.0.0 and draft, with no 1.0.1, unlike the cubicFeet getters
        /// before it.
        /// </summary>
        internal static string autodesk_unit_unit_cubicFeetPerHour_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeetPerHour-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicFeetPerHour_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeetPerHour-2.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicFeetPerHour_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeetPerHour-draft", resourceCulture);
            }
        }
        /// <summary>
        /// cubicFeetPerKip is declared with 1.0.0, 1.0.1 and 2.0.0 and no draft. Its getters work
        /// like all the others: one fixed key, one GetString call with resourceCulture, and the
        /// string returned as it is.
        /// </summary>
        internal static string autodesk_unit_unit_cubicFeetPerKip_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeetPerKip-1.0.0", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicFeetPerKip_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeetPerKip-1.0.1", resourceCulture);
            }
        }
        internal static string autodesk_unit_unit_cubicFeetPerKip_2_0_0 {
            get {
                // The last accessor here. Like the rest, it adds nothing around the lookup, so an
                // entry missing from the resources surfaces only as the value GetString returns
                // for that key.
                return ResourceManager.GetString("autodesk.unit.unit:cubicFeetPerKip-2.0.0", resourceCulture);
            }
        }
    }
}
