#pragma warning disable 1591

namespace Autodesk.DataExchange.Resources.Properties {
    using System.Resources;

    internal partial class SchemasResource {

        /// <summary>
        /// Worked example of the name mapping: the key autodesk.parameter:parameter.int64-3.0.0
        /// becomes autodesk_parameter_parameter_int64_3_0_0 once the colon, each of the four dots
        /// and the hyphen are replaced by underscores. A new entry should follow the same mapping
        /// so its name can be read back into its key. This int64 parameter key appears here only as
        /// 3.0.0 and draft.
        /// </summary>
        internal static string autodesk_parameter_parameter_int64_3_0_0 {
            // The property has a getter and no setter, so callers can only read it. The key inside
            // is a plain string literal, so a misspelled key still compiles and only shows up as a
            // failed lookup when the property is read.
            get {
                // GetString matches the key exactly and case-sensitively, since ignoring case is
                // off by default. It returns null when no resource has this name. It throws
                // InvalidOperationException if the resource exists but is not a string, and
                // MissingManifestResourceException if no usable resource set, not even the neutral
                // one, can be found. When resourceCulture is null, the lookup uses the current
                // thread's UI culture and falls back through parent cultures to the neutral
                // resources.
                return ResourceManager.GetString("autodesk.parameter:parameter.int64-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The word draft takes the place of the number triple in both the key and the name.
        /// Because draft is its own key, reading this property never returns the 3.0.0 text above,
        /// and reading that one never returns this.
        /// </summary>
        internal static string autodesk_parameter_parameter_int64_draft {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.int64-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The measurable parameter key comes in four forms here: 1.0.0, 2.0.0, 3.0.0 and draft.
        /// Each is a separate key, so a caller that needs a particular version must read that
        /// version's property. No property in this file chooses a newest version on the caller's
        /// behalf.
        /// </summary>
        internal static string autodesk_parameter_parameter_measurable_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.measurable-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Moving between the 1.0.0 and 2.0.0 forms of a key means switching properties, since
        /// nothing here maps one version's key onto another.
        /// </summary>
        internal static string autodesk_parameter_parameter_measurable_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.measurable-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The third major version of measurable. Its name ends in _3_0_0 because the key's
        /// trailing 3.0.0 has its dots turned into underscores, just as with the other numbered
        /// entries.
        /// </summary>
        internal static string autodesk_parameter_parameter_measurable_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.measurable-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Last of the four measurable entries, laid out with ascending numbered versions followed
        /// by draft, as the other key groups in this file are.
        /// </summary>
        internal static string autodesk_parameter_parameter_measurable_draft {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.measurable-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The ranged keys add a third dotted segment, so parameter.ranged.float64 becomes
        /// parameter_ranged_float64 in the name. The float64, int64 and string ranged variants each
        /// have 1.0.0 and 2.0.0 here and no draft entry, unlike the plain int64, measurable and
        /// string keys.
        /// </summary>
        internal static string autodesk_parameter_parameter_ranged_float64_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.ranged.float64-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Second version of the ranged float64 key. The lookup is a separate call for the literal
        /// ending -2.0.0, and nothing falls back to 1.0.0 if this key is missing.
        /// </summary>
        internal static string autodesk_parameter_parameter_ranged_float64_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.ranged.float64-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The ranged int64 key is not a version of the plain parameter.int64 key above. The lookup
        /// compares whole key strings, so the extra .ranged segment makes these keys unrelated to
        /// int64-3.0.0 and int64-draft.
        /// </summary>
        internal static string autodesk_parameter_parameter_ranged_int64_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.ranged.int64-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Ranged int64 at 2.0.0. Together with 1.0.0 above, these are the two forms this key takes
        /// in this file.
        /// </summary>
        internal static string autodesk_parameter_parameter_ranged_int64_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.ranged.int64-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Ranged string key, first version. Its name shares the parameter_ranged_ prefix with the
        /// float64 and int64 entries, and the segment after that prefix tells the three apart.
        /// </summary>
        internal static string autodesk_parameter_parameter_ranged_string_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.ranged.string-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Ranged string at 2.0.0, the last of the six ranged entries. Each ranged variant here
        /// stops at version 2.0.0.
        /// </summary>
        internal static string autodesk_parameter_parameter_ranged_string_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.ranged.string-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The reference key has 1.0.0, 2.0.0 and draft entries. The keys that follow also begin
        /// with parameter.reference, but they continue with .ranged before the hyphen and so name
        /// separate resources.
        /// </summary>
        internal static string autodesk_parameter_parameter_reference_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.reference-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Second numbered reference entry. Like every getter here, it forwards the same
        /// resourceCulture value, so all entries in the class are resolved against one culture
        /// choice at a time.
        /// </summary>
        internal static string autodesk_parameter_parameter_reference_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.reference-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Draft form of the reference key. A null from GetString here cannot be told apart from
        /// any other missing key without checking the key text itself.
        /// </summary>
        internal static string autodesk_parameter_parameter_reference_draft {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.reference-draft", resourceCulture);
            }
        }

        /// <summary>
        /// Example: parameter.reference.ranged-1.0.0 differs from parameter.reference-1.0.0 only by
        /// the .ranged segment. The names differ by the matching _ranged, so the two properties can
        /// be told apart by name alone.
        /// </summary>
        internal static string autodesk_parameter_parameter_reference_ranged_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.reference.ranged-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The ranged reference key at 2.0.0 mirrors the plain reference key's version set: 1.0.0,
        /// 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_parameter_parameter_reference_ranged_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.reference.ranged-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Draft of the ranged reference key. It is kept under its own name even though it sits
        /// right next to the plain reference draft.
        /// </summary>
        internal static string autodesk_parameter_parameter_reference_ranged_draft {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.reference.ranged-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The string parameter key has 1.0.0, 2.0.0, 3.0.0 and draft entries, the same four-entry
        /// layout as measurable.
        /// </summary>
        internal static string autodesk_parameter_parameter_string_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.string-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Version 2.0.0 of the string parameter key. Its name matches the ranged string entries up
        /// to parameter_, and the following segment, string versus ranged, keeps them distinct.
        /// </summary>
        internal static string autodesk_parameter_parameter_string_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.string-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Third major version of the string parameter key. Adding a further version means adding
        /// another property with a new literal, since no property builds keys from a version value
        /// at run time.
        /// </summary>
        internal static string autodesk_parameter_parameter_string_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.string-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Draft string parameter entry, the last key in the autodesk.parameter namespace in this
        /// file.
        /// </summary>
        internal static string autodesk_parameter_parameter_string_draft {
            get {
                return ResourceManager.GetString("autodesk.parameter:parameter.string-draft", resourceCulture);
            }
        }

        /// <summary>
        /// From here the namespace is autodesk.spec.aec, which maps to the autodesk_spec_aec_ name
        /// prefix. For instance, airFlow-1.0.0 in that namespace is read through
        /// autodesk_spec_aec_airFlow_1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_airFlow_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:airFlow-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Draft airFlow entry. The airFlow key appears here as 1.0.0 and draft only.
        /// </summary>
        internal static string autodesk_spec_aec_airFlow_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:airFlow-draft", resourceCulture);
            }
        }

        /// <summary>
        /// airFlowDensity is a key of its own, not a version of airFlow. The lookup matches the
        /// whole key string, so the shared airFlow prefix links nothing between them.
        /// </summary>
        internal static string autodesk_spec_aec_airFlowDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:airFlowDensity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_airFlowDensity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:airFlowDensity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// airQualityIndex has 1.0.0 and 2.0.0 but no draft entry in this file, so there is no
        /// property here for reading its draft form.
        /// </summary>
        internal static string autodesk_spec_aec_airQualityIndex_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:airQualityIndex-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_airQualityIndex_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:airQualityIndex-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// angle is one of five keys in this namespace with three numbered versions plus draft.
        /// area, costPerArea, decimalSheetLength and distance follow the same four-entry pattern.
        /// </summary>
        internal static string autodesk_spec_aec_angle_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:angle-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_angle_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:angle-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_angle_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:angle-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_angle_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:angle-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The apparentPower key under autodesk.spec.aec has 1.0.0 and draft here. A key with the
        /// same name under autodesk.spec.aec.electrical appears further down with 1.0.0, 2.0.0,
        /// 3.0.0 and draft. Because the namespace is part of the key, the two sets never return
        /// each other's text.
        /// </summary>
        internal static string autodesk_spec_aec_apparentPower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:apparentPower-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_apparentPower_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:apparentPower-draft", resourceCulture);
            }
        }

        /// <summary>
        /// area follows the four-entry pattern. Its names stay short because the key has no extra
        /// dotted segment before the hyphen.
        /// </summary>
        internal static string autodesk_spec_aec_area_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:area-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_area_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:area-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_area_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:area-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_area_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:area-draft", resourceCulture);
            }
        }

        /// <summary>
        /// areaDividedByCoolingLoad and coolingLoadDividedByArea, further down, are separate keys.
        /// Swapping them would read a different resource, because the lookup compares the key text
        /// literally, not its meaning.
        /// </summary>
        internal static string autodesk_spec_aec_areaDividedByCoolingLoad_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaDividedByCoolingLoad-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_areaDividedByCoolingLoad_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaDividedByCoolingLoad-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The heating-load counterpart, likewise present as 1.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_areaDividedByHeatingLoad_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaDividedByHeatingLoad-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_areaDividedByHeatingLoad_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaDividedByHeatingLoad-draft", resourceCulture);
            }
        }

        /// <summary>
        /// areaForce and areaForceScale share a prefix, but each reads its own key. The hyphen
        /// before the version ends the name part, so area-1.0.0 and areaForce-1.0.0 cannot be
        /// confused.
        /// </summary>
        internal static string autodesk_spec_aec_areaForce_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaForce-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_areaForce_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaForce-draft", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_areaForceScale_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaForceScale-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_areaForceScale_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaForceScale-draft", resourceCulture);
            }
        }

        /// <summary>
        /// areaSpringCoefficient: one numbered version and a draft, the most common pair in this
        /// namespace.
        /// </summary>
        internal static string autodesk_spec_aec_areaSpringCoefficient_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaSpringCoefficient-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_areaSpringCoefficient_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:areaSpringCoefficient-draft", resourceCulture);
            }
        }

        /// <summary>
        /// barDiameter: like most keys in this namespace, it has 1.0.0 and draft here.
        /// </summary>
        internal static string autodesk_spec_aec_barDiameter_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:barDiameter-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_barDiameter_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:barDiameter-draft", resourceCulture);
            }
        }

        /// <summary>
        /// cableTraySize is one of seven names, along with apparentPower, colorTemperature,
        /// conduitSize, current, demandFactor and efficacy, that appear in both the aec and the
        /// aec.electrical namespaces. Here it has 1.0.0 and draft, while the electrical form goes
        /// up to 3.0.0.
        /// </summary>
        internal static string autodesk_spec_aec_cableTraySize_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:cableTraySize-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_cableTraySize_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:cableTraySize-draft", resourceCulture);
            }
        }

        /// <summary>
        /// colorTemperature in the aec namespace. Its electrical counterpart sits among the
        /// electrical entries below.
        /// </summary>
        internal static string autodesk_spec_aec_colorTemperature_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:colorTemperature-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_colorTemperature_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:colorTemperature-draft", resourceCulture);
            }
        }

        /// <summary>
        /// concentration has 1.0.0 and 2.0.0 and no draft here, like airQualityIndex.
        /// </summary>
        internal static string autodesk_spec_aec_concentration_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:concentration-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_concentration_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:concentration-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// concentrationOfParticulateMatter follows the same two-version pattern as concentration
        /// but reads its own key.
        /// </summary>
        internal static string autodesk_spec_aec_concentrationOfParticulateMatter_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:concentrationOfParticulateMatter-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_concentrationOfParticulateMatter_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:concentrationOfParticulateMatter-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// conduitSize in the aec namespace. The electrical-namespace key of the same name has
        /// three numbered versions.
        /// </summary>
        internal static string autodesk_spec_aec_conduitSize_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:conduitSize-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_conduitSize_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:conduitSize-draft", resourceCulture);
            }
        }

        /// <summary>
        /// coolingLoad: the base key that coolingLoadDividedByArea and areaDividedByCoolingLoad
        /// extend in their names. It is looked up separately from both.
        /// </summary>
        internal static string autodesk_spec_aec_coolingLoad_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:coolingLoad-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_coolingLoad_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:coolingLoad-draft", resourceCulture);
            }
        }

        /// <summary>
        /// coolingLoadDividedByArea: the reverse pairing of areaDividedByCoolingLoad above, kept
        /// under its own key.
        /// </summary>
        internal static string autodesk_spec_aec_coolingLoadDividedByArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:coolingLoadDividedByArea-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_coolingLoadDividedByArea_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:coolingLoadDividedByArea-draft", resourceCulture);
            }
        }

        /// <summary>
        /// costPerArea is the third key here with three numbered versions plus draft.
        /// </summary>
        internal static string autodesk_spec_aec_costPerArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:costPerArea-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_costPerArea_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:costPerArea-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_costPerArea_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:costPerArea-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_costPerArea_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:costPerArea-draft", resourceCulture);
            }
        }

        /// <summary>
        /// current in the aec namespace. The electrical current key further down has 2.0.0 and
        /// 3.0.0 as well.
        /// </summary>
        internal static string autodesk_spec_aec_current_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:current-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_current_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:current-draft", resourceCulture);
            }
        }

        /// <summary>
        /// decimalSheetLength, another four-entry key, read the same way as angle and distance.
        /// </summary>
        internal static string autodesk_spec_aec_decimalSheetLength_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:decimalSheetLength-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_decimalSheetLength_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:decimalSheetLength-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_decimalSheetLength_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:decimalSheetLength-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_decimalSheetLength_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:decimalSheetLength-draft", resourceCulture);
            }
        }

        /// <summary>
        /// demandFactor in the aec namespace has 1.0.0 and draft. The electrical form adds 2.0.0
        /// and 3.0.0.
        /// </summary>
        internal static string autodesk_spec_aec_demandFactor_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:demandFactor-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_demandFactor_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:demandFactor-draft", resourceCulture);
            }
        }

        /// <summary>
        /// density: 1.0.0 and draft, independent of airFlowDensity despite the shared word.
        /// </summary>
        internal static string autodesk_spec_aec_density_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:density-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_density_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:density-draft", resourceCulture);
            }
        }

        /// <summary>
        /// distance, the last four-entry key in the aec namespace in this file.
        /// </summary>
        internal static string autodesk_spec_aec_distance_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:distance-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_distance_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:distance-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_distance_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:distance-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_distance_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:distance-draft", resourceCulture);
            }
        }

        /// <summary>
        /// doorEgress has a single 1.0.0 entry and no draft here.
        /// </summary>
        internal static string autodesk_spec_aec_doorEgress_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:doorEgress-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The three duct keys, insulation thickness, lining thickness and size, each have 1.0.0
        /// and draft and are looked up independently.
        /// </summary>
        internal static string autodesk_spec_aec_ductInsulationThickness_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:ductInsulationThickness-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_ductInsulationThickness_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:ductInsulationThickness-draft", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_ductLiningThickness_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:ductLiningThickness-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_ductLiningThickness_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:ductLiningThickness-draft", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_ductSize_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:ductSize-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_ductSize_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:ductSize-draft", resourceCulture);
            }
        }

        /// <summary>
        /// dynamicViscosity: 1.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_dynamicViscosity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:dynamicViscosity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_dynamicViscosity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:dynamicViscosity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// efficacy in the aec namespace, 1.0.0 and draft. The electrical efficacy key has three
        /// numbered versions.
        /// </summary>
        internal static string autodesk_spec_aec_efficacy_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:efficacy-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_efficacy_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:efficacy-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The namespace autodesk.spec.aec.electrical adds one more dotted segment, giving the
        /// prefix autodesk_spec_aec_electrical_. For example, electrical:apparentPower-2.0.0 is
        /// read through autodesk_spec_aec_electrical_apparentPower_2_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_apparentPower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:apparentPower-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_apparentPower_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:apparentPower-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_apparentPower_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:apparentPower-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_apparentPower_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:apparentPower-draft", resourceCulture);
            }
        }

        /// <summary>
        /// apparentPowerDensity has 1.0.0, 2.0.0 and draft here but no 3.0.0, unlike electrical
        /// apparentPower.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_apparentPowerDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:apparentPowerDensity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_apparentPowerDensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:apparentPowerDensity-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_apparentPowerDensity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:apparentPowerDensity-draft", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_cableTraySize_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:cableTraySize-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_cableTraySize_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:cableTraySize-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_cableTraySize_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:cableTraySize-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_cableTraySize_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:cableTraySize-draft", resourceCulture);
            }
        }

        /// <summary>
        /// capacitance has 1.0.0 and 2.0.0 and no draft in this file.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_capacitance_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:capacitance-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_capacitance_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:capacitance-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_colorTemperature_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:colorTemperature-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_colorTemperature_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:colorTemperature-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_colorTemperature_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:colorTemperature-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_colorTemperature_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:colorTemperature-draft", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_conduitSize_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:conduitSize-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_conduitSize_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:conduitSize-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_conduitSize_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:conduitSize-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_conduitSize_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:conduitSize-draft", resourceCulture);
            }
        }

        /// <summary>
        /// costRateEnergy and costRatePower each have 1.0.0, 2.0.0, 3.0.0 and draft, and they
        /// differ only in their final word.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_costRateEnergy_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:costRateEnergy-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_costRateEnergy_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:costRateEnergy-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_costRateEnergy_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:costRateEnergy-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_costRateEnergy_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:costRateEnergy-draft", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_costRatePower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:costRatePower-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_costRatePower_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:costRatePower-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_costRatePower_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:costRatePower-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_costRatePower_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:costRatePower-draft", resourceCulture);
            }
        }

        /// <summary>
        /// Electrical current, with three numbered versions and draft, kept apart from the aec
        /// current key by its namespace.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_current_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:current-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_current_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:current-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_current_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:current-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_current_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:current-draft", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_demandFactor_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:demandFactor-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_demandFactor_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:demandFactor-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_demandFactor_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:demandFactor-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_demandFactor_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:demandFactor-draft", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_efficacy_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:efficacy-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_efficacy_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:efficacy-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_efficacy_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:efficacy-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_efficacy_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:efficacy-draft", resourceCulture);
            }
        }

        /// <summary>
        /// frequency: the usual electrical four-entry set.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_frequency_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:frequency-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_frequency_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:frequency-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_frequency_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:frequency-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_frequency_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:frequency-draft", resourceCulture);
            }
        }

        /// <summary>
        /// illuminance: three numbered versions plus draft.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_illuminance_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:illuminance-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_illuminance_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:illuminance-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_illuminance_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:illuminance-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_illuminance_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:illuminance-draft", resourceCulture);
            }
        }

        /// <summary>
        /// loadClassification has five entries here: 1.0.0, 2.0.0, 3.0.0, 4.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_loadClassification_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:loadClassification-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_loadClassification_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:loadClassification-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_loadClassification_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:loadClassification-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// 4.0.0 is the only fourth major version of any key in this file.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_loadClassification_4_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:loadClassification-4.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_loadClassification_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:loadClassification-draft", resourceCulture);
            }
        }

        /// <summary>
        /// luminance has 1.0.0, 1.0.1, 2.0.0, 3.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_luminance_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminance-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// 1.0.1 is the only version in this file with a nonzero last number. It maps to _1_0_1 and
        /// is a separate key from 1.0.0, so neither lookup returns the other's text.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_luminance_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminance-1.0.1", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_luminance_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminance-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_luminance_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminance-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_luminance_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminance-draft", resourceCulture);
            }
        }

        /// <summary>
        /// luminousFlux appears here only as 1.0.0, the last entry in the class.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_luminousFlux_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminousFlux-1.0.0", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
