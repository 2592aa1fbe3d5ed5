/*
 * Exposes named strings as read-only static properties on SchemasResource, one property per
 * resource key. Each getter passes its literal key and the class's resourceCulture to
 * ResourceManager.GetString and returns the result unchanged, so the getters hold no state and can
 * be read in any order. Keys have the form prefix:name-version, where the prefix is
 * autodesk.spec.aec or autodesk.spec.aec.structural and the version is either dotted numbers or
 * the word draft. Each property name is its key with every '.', ':' and '-' turned into '_', with
 * the letter case kept.
 */
namespace Autodesk.DataExchange.Resources.Properties {
    
    
    internal partial class SchemasResource {

        /// <summary>
        /// Reads the entry stored under autodesk.spec.aec:power-1.0.0. The name shows the mapping:
        /// the ':' after aec and the '-' before the version both become '_', and the dots of 1.0.0
        /// become 1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_power_1_0_0 {
            get {
                // The lookup runs on every read of the property, because the getter neither stores
                // nor reuses the string it gets back. resourceCulture goes in with the key, so
                // whatever culture it holds decides which set of strings is searched.
                return ResourceManager.GetString("autodesk.spec.aec:power-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The draft entry for power has its own key, power-draft. It is a separate string from
        /// power-1.0.0, and reading one property never yields the other.
        /// </summary>
        internal static string autodesk_spec_aec_power_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:power-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// powerDensity keeps its camel case in both the key and the property name, and only the
        /// separators change. So autodesk.spec.aec:powerDensity-1.0.0 becomes
        /// autodesk_spec_aec_powerDensity_1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_powerDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:powerDensity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the draft counterpart of powerDensity. Here, as in every draft entry in the
        /// class, the key ends in -draft and the property name ends in _draft.
        /// </summary>
        internal static string autodesk_spec_aec_powerDensity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:powerDensity-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// pressure has three numbered versions plus a draft. Each version is a distinct key, so
        /// 1.0.0, 2.0.0 and 3.0.0 are fetched independently, and callers choose one by property
        /// name.
        /// </summary>
        internal static string autodesk_spec_aec_pressure_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:pressure-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is version 2.0.0 of pressure. Its key differs from the 1.0.0 entry only in the
        /// leading version digit, so a wrong digit in the literal would request a different stored
        /// entry.
        /// </summary>
        internal static string autodesk_spec_aec_pressure_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:pressure-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the highest numbered pressure version. The name ending 3_0_0 comes from the
        /// dotted 3.0.0 by swapping each '.' for '_'.
        /// </summary>
        internal static string autodesk_spec_aec_pressure_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:pressure-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// pressure-draft is read the same way as the numbered versions. The word draft takes the
        /// place of the version digits in both the key and the name.
        /// </summary>
        internal static string autodesk_spec_aec_pressure_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:pressure-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// reinforcementAreaPerUnitLength has a single numbered version, 1.0.0, and a draft. The
        /// long name passes straight into the property unchanged, after the autodesk_spec_aec_ part
        /// taken from the prefix.
        /// </summary>
        internal static string autodesk_spec_aec_reinforcementAreaPerUnitLength_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementAreaPerUnitLength-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the draft key for reinforcementAreaPerUnitLength. It is looked up separately
        /// from the 1.0.0 entry above it.
        /// </summary>
        internal static string autodesk_spec_aec_reinforcementAreaPerUnitLength_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementAreaPerUnitLength-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// reinforcementCover follows the same two-entry pattern, 1.0.0 and draft, as the other
        /// reinforcement keys around it.
        /// </summary>
        internal static string autodesk_spec_aec_reinforcementCover_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementCover-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_reinforcementCover_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementCover-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// reinforcementLength also has one numbered version and one draft, each as its own key
        /// under the autodesk.spec.aec prefix.
        /// </summary>
        internal static string autodesk_spec_aec_reinforcementLength_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementLength-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_reinforcementLength_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementLength-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// reinforcementSpacing likewise pairs a 1.0.0 key with a draft key.
        /// </summary>
        internal static string autodesk_spec_aec_reinforcementSpacing_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementSpacing-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_reinforcementSpacing_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementSpacing-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// reinforcementVolume ends the reinforcement group, again with a 1.0.0 entry and a draft
        /// entry.
        /// </summary>
        internal static string autodesk_spec_aec_reinforcementVolume_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementVolume-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_reinforcementVolume_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:reinforcementVolume-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// relativeHumidity has versions 1.0.0 and 2.0.0 and no draft key. That means there is no
        /// autodesk_spec_aec_relativeHumidity_draft property to read.
        /// </summary>
        internal static string autodesk_spec_aec_relativeHumidity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:relativeHumidity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the second relativeHumidity version. Reading it never falls back to the 1.0.0
        /// entry, because the getter asks only for the exact 2.0.0 key.
        /// </summary>
        internal static string autodesk_spec_aec_relativeHumidity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:relativeHumidity-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// renderAppearance is a prefix of the next schema name, renderAppearanceProperties.
        /// GetString matches whole key names, so neither property returns the other's string.
        /// </summary>
        internal static string autodesk_spec_aec_renderAppearance_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:renderAppearance-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_renderAppearance_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:renderAppearance-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// renderAppearanceProperties, version 1.0.0, is its own key. It has no link to
        /// renderAppearance-1.0.0 even though the two names start the same way.
        /// </summary>
        internal static string autodesk_spec_aec_renderAppearanceProperties_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:renderAppearanceProperties-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_renderAppearanceProperties_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:renderAppearanceProperties-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Entries are listed in alphabetical order of key with case ignored. That is why
        /// rotationalLineSpringCoefficient comes before rotationAngle: after "rotationa", 'l' comes
        /// before 'n' once the capital A is treated as a. The order has no effect on lookup, but it
        /// keeps new entries easy to place.
        /// </summary>
        internal static string autodesk_spec_aec_rotationalLineSpringCoefficient_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:rotationalLineSpringCoefficient-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the draft key for rotationalLineSpringCoefficient. It sits between its 1.0.0
        /// entry and the point-spring entries.
        /// </summary>
        internal static string autodesk_spec_aec_rotationalLineSpringCoefficient_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:rotationalLineSpringCoefficient-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// rotationalPointSpringCoefficient pairs 1.0.0 with draft, in the same way as the
        /// line-spring schema above it.
        /// </summary>
        internal static string autodesk_spec_aec_rotationalPointSpringCoefficient_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:rotationalPointSpringCoefficient-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_rotationalPointSpringCoefficient_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:rotationalPointSpringCoefficient-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// rotationAngle has five keys: 1.0.0, 1.0.1, 2.0.0, 3.0.0 and draft. This is the first of
        /// them.
        /// </summary>
        internal static string autodesk_spec_aec_rotationAngle_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:rotationAngle-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The patch version 1.0.1 becomes 1_0_1 in the name. It stays distinct from the 1_0_0
        /// property even though it shares major version 1 and minor version 0.
        /// </summary>
        internal static string autodesk_spec_aec_rotationAngle_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:rotationAngle-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// rotationAngle 2.0.0 differs from its neighbouring keys only in the version part.
        /// </summary>
        internal static string autodesk_spec_aec_rotationAngle_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:rotationAngle-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// rotationAngle 3.0.0 is the newest numbered version of this schema in the class.
        /// </summary>
        internal static string autodesk_spec_aec_rotationAngle_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:rotationAngle-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the draft key for rotationAngle, the last of its five entries.
        /// </summary>
        internal static string autodesk_spec_aec_rotationAngle_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:rotationAngle-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// roughness has only a 1.0.0 key and a draft key.
        /// </summary>
        internal static string autodesk_spec_aec_roughness_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:roughness-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_roughness_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:roughness-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// sectionArea starts four section schemas in a row: Area, Dimension, Modulus and Property.
        /// Each has a 1.0.0 key and a draft key.
        /// </summary>
        internal static string autodesk_spec_aec_sectionArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sectionArea-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_sectionArea_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sectionArea-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// sectionDimension has 1.0.0 here and a draft key next.
        /// </summary>
        internal static string autodesk_spec_aec_sectionDimension_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sectionDimension-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_sectionDimension_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sectionDimension-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// sectionModulus has the same two entries, 1.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_sectionModulus_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sectionModulus-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_sectionModulus_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sectionModulus-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// sectionProperty ends the section group, with 1.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_sectionProperty_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sectionProperty-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_sectionProperty_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sectionProperty-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// sheetLength has 1.0.0, 2.0.0, 3.0.0 and draft, the same version set as pressure.
        /// </summary>
        internal static string autodesk_spec_aec_sheetLength_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sheetLength-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is sheetLength version 2.0.0. Its name ends 2_0_0 because each dot in the version
        /// maps to '_'.
        /// </summary>
        internal static string autodesk_spec_aec_sheetLength_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sheetLength-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_sheetLength_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sheetLength-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the draft key for sheetLength, read independently of the three numbered
        /// versions.
        /// </summary>
        internal static string autodesk_spec_aec_sheetLength_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:sheetLength-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// siteAngle likewise has three numbered versions and a draft.
        /// </summary>
        internal static string autodesk_spec_aec_siteAngle_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:siteAngle-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_siteAngle_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:siteAngle-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_siteAngle_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:siteAngle-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the draft key for siteAngle. It has no patch-level key such as 1.0.1.
        /// </summary>
        internal static string autodesk_spec_aec_siteAngle_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:siteAngle-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// slope has the same five-key set as rotationAngle, including the 1.0.1 patch version.
        /// </summary>
        internal static string autodesk_spec_aec_slope_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:slope-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// autodesk.spec.aec:slope-1.0.1 maps to autodesk_spec_aec_slope_1_0_1. Only this entry and
        /// the 1.0.0 entry share major version 1.
        /// </summary>
        internal static string autodesk_spec_aec_slope_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:slope-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_slope_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:slope-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_slope_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:slope-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the draft key for slope, the last of its five entries.
        /// </summary>
        internal static string autodesk_spec_aec_slope_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:slope-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// soundPressureLevel has 1.0.0 and 2.0.0 and no draft key.
        /// </summary>
        internal static string autodesk_spec_aec_soundPressureLevel_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:soundPressureLevel-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_soundPressureLevel_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:soundPressureLevel-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// spacingRuleJustify and spacingRuleLayout each have a 1.0.0 key and a draft key.
        /// </summary>
        internal static string autodesk_spec_aec_spacingRuleJustify_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:spacingRuleJustify-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_spacingRuleJustify_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:spacingRuleJustify-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// spacingRuleLayout sorts after spacingRuleJustify because 'J' comes before 'L'.
        /// </summary>
        internal static string autodesk_spec_aec_spacingRuleLayout_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:spacingRuleLayout-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_spacingRuleLayout_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:spacingRuleLayout-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// specificHeat and specificHeatOfVaporization are separate whole keys, even though one
        /// name begins with the other. Each has 1.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_specificHeat_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:specificHeat-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_specificHeat_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:specificHeat-draft", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_specificHeatOfVaporization_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:specificHeatOfVaporization-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_specificHeatOfVaporization_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:specificHeatOfVaporization-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// speed has the five-key set 1.0.0, 1.0.1, 2.0.0, 3.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_speed_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:speed-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// speed-1.0.1 maps to autodesk_spec_aec_speed_1_0_1. The patch digit is the only part that
        /// separates it from speed-1.0.0.
        /// </summary>
        internal static string autodesk_spec_aec_speed_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:speed-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_speed_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:speed-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_speed_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:speed-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_speed_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:speed-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// stress is the last entry with the autodesk.spec.aec prefix, and has 1.0.0 and draft. The
        /// entries after it use the autodesk.spec.aec.structural prefix.
        /// </summary>
        internal static string autodesk_spec_aec_stress_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:stress-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_stress_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:stress-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// From here on the prefix is autodesk.spec.aec.structural, and its extra dot also becomes
        /// '_'. So autodesk.spec.aec.structural:acceleration-1.0.0 gives
        /// autodesk_spec_aec_structural_acceleration_1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_structural_acceleration_1_0_0 {
            get {
                // The '.' before structural and the ':' after it both map to '_'. The property
                // name alone therefore does not show where the prefix ends, so the key literal in
                // the getter is the exact reference.
                return ResourceManager.GetString("autodesk.spec.aec.structural:acceleration-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Structural acceleration has versions 1.0.0, 2.0.0 and 3.0.0 plus a draft. This is
        /// version 2.0.0.
        /// </summary>
        internal static string autodesk_spec_aec_structural_acceleration_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:acceleration-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_acceleration_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:acceleration-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the draft key for structural acceleration.
        /// </summary>
        internal static string autodesk_spec_aec_structural_acceleration_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:acceleration-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// areaForce has three numbered versions and a draft, like most structural schemas in the
        /// class.
        /// </summary>
        internal static string autodesk_spec_aec_structural_areaForce_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaForce-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_areaForce_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaForce-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_areaForce_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaForce-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_areaForce_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaForce-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// areaForceScale is a separate whole key from areaForce, even though they share a prefix.
        /// It also has three versions and a draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_areaForceScale_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaForceScale-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_areaForceScale_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaForceScale-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_areaForceScale_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaForceScale-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_areaForceScale_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaForceScale-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// areaSpringCoefficient has 1.0.0, 2.0.0, 3.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_areaSpringCoefficient_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaSpringCoefficient-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_areaSpringCoefficient_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaSpringCoefficient-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_areaSpringCoefficient_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaSpringCoefficient-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_areaSpringCoefficient_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:areaSpringCoefficient-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// barDiameter follows the same pattern of three numbered versions plus a draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_barDiameter_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:barDiameter-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_barDiameter_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:barDiameter-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_barDiameter_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:barDiameter-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_barDiameter_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:barDiameter-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// crackWidth has 1.0.0, 2.0.0, 3.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_crackWidth_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:crackWidth-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_crackWidth_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:crackWidth-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_crackWidth_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:crackWidth-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_crackWidth_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:crackWidth-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// displacement has the same four keys.
        /// </summary>
        internal static string autodesk_spec_aec_structural_displacement_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:displacement-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_displacement_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:displacement-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_displacement_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:displacement-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_displacement_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:displacement-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// elasticityModulus has only 1.0.0 and 2.0.0, with no 3.0.0 and no draft key.
        /// </summary>
        internal static string autodesk_spec_aec_structural_elasticityModulus_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:elasticityModulus-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_elasticityModulus_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:elasticityModulus-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// energy has three numbered versions plus a draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_energy_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:energy-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_energy_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:energy-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_energy_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:energy-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_energy_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:energy-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Structural force has 1.0.0, 1.0.1, 2.0.0 and 3.0.0 but no draft key, unlike forceScale,
        /// which follows it.
        /// </summary>
        internal static string autodesk_spec_aec_structural_force_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:force-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// force-1.0.1 maps to autodesk_spec_aec_structural_force_1_0_1. It is the only structural
        /// schema here with a patch version.
        /// </summary>
        internal static string autodesk_spec_aec_structural_force_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:force-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_force_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:force-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_force_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:force-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// forceScale has three numbered versions and does include a draft key.
        /// </summary>
        internal static string autodesk_spec_aec_structural_forceScale_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:forceScale-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_forceScale_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:forceScale-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_forceScale_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:forceScale-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_forceScale_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:forceScale-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// frequency has 1.0.0, 2.0.0 and 3.0.0 and no draft key.
        /// </summary>
        internal static string autodesk_spec_aec_structural_frequency_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:frequency-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_frequency_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:frequency-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_frequency_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:frequency-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// linearForce has three numbered versions plus a draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_linearForce_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearForce-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearForce_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearForce-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearForce_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearForce-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearForce_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearForce-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// linearForceScale is a separate whole key from linearForce, with the same four versions.
        /// </summary>
        internal static string autodesk_spec_aec_structural_linearForceScale_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearForceScale-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearForceScale_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearForceScale-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearForceScale_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearForceScale-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearForceScale_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearForceScale-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// linearMoment has 1.0.0, 2.0.0, 3.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_linearMoment_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearMoment-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearMoment_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearMoment-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearMoment_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearMoment-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearMoment_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearMoment-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// linearMomentScale follows the same four-key pattern.
        /// </summary>
        internal static string autodesk_spec_aec_structural_linearMomentScale_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearMomentScale-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearMomentScale_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearMomentScale-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearMomentScale_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearMomentScale-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_linearMomentScale_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:linearMomentScale-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// lineSpringCoefficient sorts after linearMomentScale because the ordering ignores case:
        /// at the fifth letter, 'a' comes before 's'. It has three versions and a draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_lineSpringCoefficient_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:lineSpringCoefficient-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_lineSpringCoefficient_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:lineSpringCoefficient-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_lineSpringCoefficient_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:lineSpringCoefficient-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_lineSpringCoefficient_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:lineSpringCoefficient-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Structural mass has 1.0.0, 2.0.0, 3.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_mass_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:mass-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_mass_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:mass-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_mass_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:mass-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_mass_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:mass-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// massPerUnitArea is a separate whole key from mass, with the same four versions.
        /// </summary>
        internal static string autodesk_spec_aec_structural_massPerUnitArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:massPerUnitArea-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_massPerUnitArea_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:massPerUnitArea-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_massPerUnitArea_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:massPerUnitArea-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_massPerUnitArea_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:massPerUnitArea-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// massPerUnitLength sorts after massPerUnitArea because 'A' comes before 'L'. It also has
        /// three versions and a draft.
        /// </summary>
        internal static string autodesk_spec_aec_structural_massPerUnitLength_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:massPerUnitLength-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_massPerUnitLength_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:massPerUnitLength-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_massPerUnitLength_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:massPerUnitLength-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_structural_massPerUnitLength_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:massPerUnitLength-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// moistureDiffusivity has only 1.0.0 and 2.0.0, and no draft key.
        /// </summary>
        internal static string autodesk_spec_aec_structural_moistureDiffusivity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:moistureDiffusivity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the final entry: structural moistureDiffusivity version 2.0.0, looked up with
        /// the same culture as every other property.
        /// </summary>
        internal static string autodesk_spec_aec_structural_moistureDiffusivity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.structural:moistureDiffusivity-2.0.0", resourceCulture);
            }
        }
    }
}
