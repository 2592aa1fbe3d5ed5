/*
 * Exposes read-only static string properties, one for each resource key of the form
 * "autodesk.unit.unit:<unit>-<version>", for unit names running from fahrenheit to
 * inchesOfWater60DegreesFahrenheitPer100Feet. Every getter passes its own fixed key and the shared
 * resourceCulture to ResourceManager.GetString, so the text is read from the resource store each
 * time the property is accessed. None of these members caches a result. The properties share only
 * ResourceManager and resourceCulture, so they can be read in any order. Which versions exist
 * differs by unit: many have 1.0.0, 1.0.1, 2.0.0 and draft, and some have fewer.
 */
namespace Autodesk.DataExchange.Resources.Properties {
    internal partial class SchemasResource {

        /// <summary>
        /// The property name is the key with every '.', ':' and '-' turned into '_', so
        /// "autodesk.unit.unit:fahrenheit-2.0.0" becomes autodesk_unit_unit_fahrenheit_2_0_0. Only
        /// the string literal decides what is looked up. Renaming the property leaves the lookup
        /// unchanged, but a typo in the literal still compiles and quietly requests a different
        /// key. For fahrenheit, only the 2.0.0 and draft keys have properties here.
        /// </summary>
        internal static string autodesk_unit_unit_fahrenheit_2_0_0 {
            get {
                // With the standard ResourceManager, GetString returns null when no string
                // resource has exactly this key. A caller therefore receives null for an absent
                // entry rather than an exception. An entry stored under the key that is not a
                // string makes GetString throw instead. When resourceCulture is null, lookup uses
                // the current UI culture.
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheit-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// A draft key ends in "-draft" instead of a numeric version, so the property name ends in
        /// _draft. Apart from that, the mapping from key to name is the same as for numbered
        /// versions.
        /// </summary>
        internal static string autodesk_unit_unit_fahrenheit_draft {
            get {
                // Draft and numbered entries are separate resources. Reading this property never
                // falls back to the 2.0.0 text above, or the reverse.
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheit-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// fahrenheitInterval has four keys: 1.0.0, 1.0.1, 2.0.0 and draft. No member here takes a
        /// version as an argument, so a caller picks a version by picking the property.
        /// </summary>
        internal static string autodesk_unit_unit_fahrenheitInterval_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitInterval-1.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// Version "1.0.1" maps to the suffix _1_0_1 by the same dot-to-underscore rule that turns
        /// "1.0.0" into _1_0_0.
        /// </summary>
        internal static string autodesk_unit_unit_fahrenheitInterval_1_0_1 {
            get {
                // Each read of this property makes a fresh GetString call. A caller that needs the
                // same schema text repeatedly has to keep the returned string itself if it wants
                // to avoid repeated lookups.
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitInterval-1.0.1", resourceCulture);
            }
        }
        

        /// <summary>
        /// The 2.0.0 key differs from the 1.x keys only in the version suffix. Each version is
        /// looked up on its own, and nothing here derives one version's text from another's.
        /// </summary>
        internal static string autodesk_unit_unit_fahrenheitInterval_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitInterval-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// This draft property completes the four-version set for fahrenheitInterval.
        /// </summary>
        internal static string autodesk_unit_unit_fahrenheitInterval_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitInterval-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// The fahrenheitPerHour, fahrenheitPerMinute and fahrenheitPerSecond groups each have only
        /// 1.0.0 and 2.0.0 properties. None of them has a 1.0.1 or draft entry.
        /// </summary>
        internal static string autodesk_unit_unit_fahrenheitPerHour_1_0_0 {
            get {
                // The key is matched exactly, including letter case, unless IgnoreCase is set on
                // the ResourceManager. "fahrenheitperhour" would therefore request a different
                // entry than this camel-case literal.
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitPerHour-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_fahrenheitPerHour_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitPerHour-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// fahrenheitPerMinute keeps the two-version pattern of fahrenheitPerHour: 1.0.0 and 2.0.0
        /// only.
        /// </summary>
        internal static string autodesk_unit_unit_fahrenheitPerMinute_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitPerMinute-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_fahrenheitPerMinute_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitPerMinute-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// fahrenheitPerSecond has the same two versions as the per-hour and per-minute groups
        /// above.
        /// </summary>
        internal static string autodesk_unit_unit_fahrenheitPerSecond_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitPerSecond-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_fahrenheitPerSecond_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fahrenheitPerSecond-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// farads has 1.0.0, 2.0.0 and draft but no 1.0.1. The same three-version set appears below
        /// for gammas, gauss, gigajoules and henries.
        /// </summary>
        internal static string autodesk_unit_unit_farads_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:farads-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_farads_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:farads-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// The farads draft key follows the same "-draft" suffix rule as the other draft entries.
        /// </summary>
        internal static string autodesk_unit_unit_farads_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:farads-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// feet has all four versions. Its name is the short base on which the longer feet-based
        /// unit names below are built, such as feetPerKip, feetPerMinute and feetToTheFourthPower.
        /// </summary>
        internal static string autodesk_unit_unit_feet_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feet-1.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// The 1.0.1 entry sits between 1.0.0 and 2.0.0, matching how versions are ordered inside
        /// every group in this class.
        /// </summary>
        internal static string autodesk_unit_unit_feet_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feet-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feet_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feet-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feet_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feet-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// The dot inside "39.2" also becomes an underscore, giving
        /// feetOfWater39_2DegreesFahrenheit. From the property name alone, one cannot tell which
        /// underscores came from dots in the unit name and which came from separators. Only the
        /// literal in the getter gives the exact key.
        /// </summary>
        internal static string autodesk_unit_unit_feetOfWater39_2DegreesFahrenheit_1_0_0 {
            get {
                // The literal keeps the dot in "39.2". Rewriting it in the underscore form used by
                // the property name would request a different key.
                return ResourceManager.GetString("autodesk.unit.unit:feetOfWater39.2DegreesFahrenheit-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetOfWater39_2DegreesFahrenheit_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetOfWater39.2DegreesFahrenheit-1.0.1", resourceCulture);
            }
        }
        

        /// <summary>
        /// The 2.0.0 property for feetOfWater39.2DegreesFahrenheit uses the same embedded-dot key
        /// form as the 1.x properties above it.
        /// </summary>
        internal static string autodesk_unit_unit_feetOfWater39_2DegreesFahrenheit_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetOfWater39.2DegreesFahrenheit-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetOfWater39_2DegreesFahrenheit_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetOfWater39.2DegreesFahrenheit-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// The Per100Feet variants append "Per100Feet" to the base unit name before the version.
        /// They are separate keys with their own four versions and are not looked up through the
        /// base unit's entries.
        /// </summary>
        internal static string autodesk_unit_unit_feetOfWater39_2DegreesFahrenheitPer100Feet_1_0_0 {
            get {
                // The embedded "39.2" and the "Per100Feet" segment are both part of the key here.
                // A property for another variant must reproduce both segments exactly in its
                // literal.
                return ResourceManager.GetString("autodesk.unit.unit:feetOfWater39.2DegreesFahrenheitPer100Feet-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetOfWater39_2DegreesFahrenheitPer100Feet_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetOfWater39.2DegreesFahrenheitPer100Feet-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetOfWater39_2DegreesFahrenheitPer100Feet_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetOfWater39.2DegreesFahrenheitPer100Feet-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetOfWater39_2DegreesFahrenheitPer100Feet_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetOfWater39.2DegreesFahrenheitPer100Feet-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// feetPerKip has 1.0.0, 2.0.0 and draft with no 1.0.1. feetPerKipFoot just below does have
        /// a 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_unit_feetPerKip_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerKip-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerKip_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerKip-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerKip_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerKip-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// feetPerKipFoot sorts after every feetPerKip entry because the key comparison reaches the
        /// extra "Foot" only after the shared prefix. Its four versions stay together as one block.
        /// </summary>
        internal static string autodesk_unit_unit_feetPerKipFoot_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerKipFoot-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerKipFoot_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerKipFoot-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerKipFoot_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerKipFoot-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerKipFoot_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerKipFoot-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// feetPerMinute, feetPerSecond and feetPerSecondSquared each provide all four versions.
        /// Each one is an independent key with no shared lookup.
        /// </summary>
        internal static string autodesk_unit_unit_feetPerMinute_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerMinute-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerMinute_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerMinute-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerMinute_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerMinute-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerMinute_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerMinute-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// Lookup matches the whole key, so feetPerSecond and feetPerSecondSquared do not
        /// interfere, even though one key begins with the other's unit name.
        /// </summary>
        internal static string autodesk_unit_unit_feetPerSecond_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerSecond-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerSecond_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerSecond-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerSecond_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerSecond-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerSecond_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerSecond-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// feetPerSecondSquared follows feetPerSecond with the same four-version set.
        /// </summary>
        internal static string autodesk_unit_unit_feetPerSecondSquared_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerSecondSquared-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerSecondSquared_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerSecondSquared-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerSecondSquared_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerSecondSquared-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetPerSecondSquared_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetPerSecondSquared-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// feetToTheFourthPower and feetToTheSixthPower are separate keys with the full set of four
        /// versions each.
        /// </summary>
        internal static string autodesk_unit_unit_feetToTheFourthPower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetToTheFourthPower-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetToTheFourthPower_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetToTheFourthPower-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetToTheFourthPower_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetToTheFourthPower-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetToTheFourthPower_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetToTheFourthPower-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// The feetToTheSixthPower properties mirror the fourth-power group, differing only in the
        /// word inside the key.
        /// </summary>
        internal static string autodesk_unit_unit_feetToTheSixthPower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetToTheSixthPower-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetToTheSixthPower_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetToTheSixthPower-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetToTheSixthPower_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetToTheSixthPower-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_feetToTheSixthPower_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:feetToTheSixthPower-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// The fixed group uses a key name that is an ordinary word rather than a compound unit.
        /// The property and key mapping still applies unchanged.
        /// </summary>
        internal static string autodesk_unit_unit_fixed_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fixed-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_fixed_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fixed-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_fixed_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fixed-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_fixed_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:fixed-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// footcandles comes before footlamberts in this listing, and each has all four versions.
        /// </summary>
        internal static string autodesk_unit_unit_footcandles_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:footcandles-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_footcandles_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:footcandles-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_footcandles_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:footcandles-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_footcandles_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:footcandles-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// footlamberts closes the run of names beginning with "f". The "g" entries that follow
        /// continue the same layout.
        /// </summary>
        internal static string autodesk_unit_unit_footlamberts_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:footlamberts-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_footlamberts_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:footlamberts-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_footlamberts_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:footlamberts-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_footlamberts_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:footlamberts-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// gammas has 1.0.0, 2.0.0 and draft but no 1.0.1.
        /// </summary>
        internal static string autodesk_unit_unit_gammas_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gammas-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gammas_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gammas-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gammas_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gammas-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// gauss has the same three versions as gammas: 1.0.0, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_unit_gauss_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gauss-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gauss_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gauss-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gauss_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gauss-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// general has all four versions. Its name is a plain word used as the key, like fixed.
        /// </summary>
        internal static string autodesk_unit_unit_general_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:general-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_general_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:general-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_general_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:general-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_general_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:general-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// gigajoules has 1.0.0, 2.0.0 and draft. gigajoulesPerSquareMeter below has only the two
        /// numeric versions.
        /// </summary>
        internal static string autodesk_unit_unit_gigajoules_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gigajoules-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gigajoules_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gigajoules-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gigajoules_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gigajoules-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// gigajoulesPerSquareMeter has no draft property and no 1.0.1 property. A caller that
        /// expects a draft key must check which keys exist for each unit rather than assume the
        /// full set.
        /// </summary>
        internal static string autodesk_unit_unit_gigajoulesPerSquareMeter_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gigajoulesPerSquareMeter-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gigajoulesPerSquareMeter_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gigajoulesPerSquareMeter-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// gradians provides all four versions.
        /// </summary>
        internal static string autodesk_unit_unit_gradians_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gradians-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gradians_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gradians-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gradians_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gradians-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gradians_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gradians-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// grains and grainsPerHourSquareFootInchMercury are separate keys, each with four
        /// versions.
        /// </summary>
        internal static string autodesk_unit_unit_grains_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grains-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_grains_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grains-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_grains_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grains-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_grains_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grains-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// Long compound names like grainsPerHourSquareFootInchMercury map to properties by the
        /// same punctuation-only substitution. No words are shortened or reordered.
        /// </summary>
        internal static string autodesk_unit_unit_grainsPerHourSquareFootInchMercury_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grainsPerHourSquareFootInchMercury-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_grainsPerHourSquareFootInchMercury_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grainsPerHourSquareFootInchMercury-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_grainsPerHourSquareFootInchMercury_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grainsPerHourSquareFootInchMercury-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_grainsPerHourSquareFootInchMercury_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grainsPerHourSquareFootInchMercury-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// grams has all four versions. The gram-based groups after it have fewer.
        /// </summary>
        internal static string autodesk_unit_unit_grams_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grams-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_grams_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grams-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_grams_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grams-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_grams_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:grams-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// gramsPerCubicCentimeter has only 1.0.0 and 2.0.0 entries, as does
        /// gramsPerCubicMillimeter.
        /// </summary>
        internal static string autodesk_unit_unit_gramsPerCubicCentimeter_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gramsPerCubicCentimeter-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gramsPerCubicCentimeter_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gramsPerCubicCentimeter-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// gramsPerCubicMillimeter matches gramsPerCubicCentimeter, with numeric versions only.
        /// </summary>
        internal static string autodesk_unit_unit_gramsPerCubicMillimeter_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gramsPerCubicMillimeter-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gramsPerCubicMillimeter_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gramsPerCubicMillimeter-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// gramSquareMillimeters comes after gramsPerCubicMillimeter, so entries are ordered by key
        /// with letter case ignored; an ordinal order would put the capital S first. This group has
        /// 1.0.0, 1.0.1 and 2.0.0 but no draft.
        /// </summary>
        internal static string autodesk_unit_unit_gramSquareMillimeters_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gramSquareMillimeters-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gramSquareMillimeters_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gramSquareMillimeters-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_gramSquareMillimeters_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:gramSquareMillimeters-2.0.0", resourceCulture);
            }
        }
        

        /// <summary>
        /// hectares and hectometers each provide all four versions.
        /// </summary>
        internal static string autodesk_unit_unit_hectares_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hectares-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hectares_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hectares-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hectares_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hectares-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hectares_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hectares-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// hectometers follows hectares because the keys first differ at "a" versus "o".
        /// </summary>
        internal static string autodesk_unit_unit_hectometers_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hectometers-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hectometers_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hectometers-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hectometers_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hectometers-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hectometers_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hectometers-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// henries has 1.0.0, 2.0.0 and draft, with no 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_unit_henries_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:henries-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_henries_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:henries-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_henries_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:henries-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// hertz provides all four versions.
        /// </summary>
        internal static string autodesk_unit_unit_hertz_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hertz-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hertz_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hertz-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hertz_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hertz-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hertz_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hertz-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// horsepower provides all four versions.
        /// </summary>
        internal static string autodesk_unit_unit_horsepower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:horsepower-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_horsepower_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:horsepower-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_horsepower_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:horsepower-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_horsepower_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:horsepower-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// hours comes before hourSquareFootDegreesFahrenheitPerBritishThermalUnit. Ignoring case,
        /// "hours-" and "hourSquare..." first differ at '-' versus 'q', and '-' sorts first.
        /// </summary>
        internal static string autodesk_unit_unit_hours_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hours-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hours_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hours-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hours_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hours-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hours_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hours-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// This is the longest key in the group. The property name is still a literal mapping of
        /// it, with only the version punctuation replaced by underscores.
        /// </summary>
        internal static string autodesk_unit_unit_hourSquareFootDegreesFahrenheitPerBritishThermalUnit_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hourSquareFootDegreesFahrenheitPerBritishThermalUnit-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hourSquareFootDegreesFahrenheitPerBritishThermalUnit_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hourSquareFootDegreesFahrenheitPerBritishThermalUnit-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hourSquareFootDegreesFahrenheitPerBritishThermalUnit_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hourSquareFootDegreesFahrenheitPerBritishThermalUnit-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_hourSquareFootDegreesFahrenheitPerBritishThermalUnit_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:hourSquareFootDegreesFahrenheitPerBritishThermalUnit-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// inches provides all four versions and is the base of the inchesOf names that follow.
        /// </summary>
        internal static string autodesk_unit_unit_inches_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inches-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inches_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inches-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inches_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inches-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inches_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inches-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// The "32" in inchesOfMercury32DegreesFahrenheit contains no dot, so the property name
        /// shows it unchanged. Contrast feetOfWater39_2, where a dot was replaced.
        /// </summary>
        internal static string autodesk_unit_unit_inchesOfMercury32DegreesFahrenheit_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfMercury32DegreesFahrenheit-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inchesOfMercury32DegreesFahrenheit_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfMercury32DegreesFahrenheit-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inchesOfMercury32DegreesFahrenheit_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfMercury32DegreesFahrenheit-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inchesOfMercury32DegreesFahrenheit_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfMercury32DegreesFahrenheit-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// inchesOfWater60DegreesFahrenheit and its Per100Feet variant are distinct keys with four
        /// versions each.
        /// </summary>
        internal static string autodesk_unit_unit_inchesOfWater60DegreesFahrenheit_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfWater60DegreesFahrenheit-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inchesOfWater60DegreesFahrenheit_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfWater60DegreesFahrenheit-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inchesOfWater60DegreesFahrenheit_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfWater60DegreesFahrenheit-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inchesOfWater60DegreesFahrenheit_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfWater60DegreesFahrenheit-draft", resourceCulture);
            }
        }
        

        /// <summary>
        /// The last group repeats the Per100Feet pattern of the feetOfWater entries: the suffix is
        /// appended to the base unit name, followed by the version.
        /// </summary>
        internal static string autodesk_unit_unit_inchesOfWater60DegreesFahrenheitPer100Feet_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfWater60DegreesFahrenheitPer100Feet-1.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inchesOfWater60DegreesFahrenheitPer100Feet_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfWater60DegreesFahrenheitPer100Feet-1.0.1", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inchesOfWater60DegreesFahrenheitPer100Feet_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfWater60DegreesFahrenheitPer100Feet-2.0.0", resourceCulture);
            }
        }
        

        internal static string autodesk_unit_unit_inchesOfWater60DegreesFahrenheitPer100Feet_draft {
            get {
                // The draft key for this variant ends the listing. A new unit added after it keeps
                // the case-insensitive key order by sorting on the full key string.
                return ResourceManager.GetString("autodesk.unit.unit:inchesOfWater60DegreesFahrenheitPer100Feet-draft", resourceCulture);
            }
        }
    }
}
