/*
 * Exposes string resources as static read-only properties, one per key built from a namespace, a
 * name and a version or "draft" suffix, such as "autodesk.unit.dimension:mass-2.0.0". Every getter
 * passes its own literal key, together with the member resourceCulture, to
 * ResourceManager.GetString and returns whatever that lookup gives, without keeping a copy. The
 * properties share no other state and need no call order, so each can be read on its own. The
 * culture in effect at the moment of a read decides the result. Each property name is its key with
 * every '.', ':' and '-' replaced by '_'.
 */
namespace Autodesk.DataExchange.Resources.Properties {
    internal partial class SchemasResource {
        
        /// <summary>
        /// Worked mapping for the naming rule: in "autodesk.spec.aec:weightPerUnitLength-1.0.0",
        /// the dots after autodesk and spec, the colon, the hyphen and the dots of 1.0.0 each
        /// become '_'. That gives autodesk_spec_aec_weightPerUnitLength_1_0_0, and every other
        /// accessor here follows the same rule.
        /// </summary>
        internal static string autodesk_spec_aec_weightPerUnitLength_1_0_0 {
            get {
                // The lookup runs again on every read, and this getter caches nothing. Two reads
                // separated by a change to resourceCulture can therefore return different text.
                // Nothing checks the key literal at compile time, so a mistyped key still builds
                // and only shows up when the lookup runs.
                return ResourceManager.GetString("autodesk.spec.aec:weightPerUnitLength-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key differs from the 1.0.0 key above only in its suffix. "draft" takes the place of
        /// the three-part number, so the property name ends in _draft instead of _1_0_0, and each
        /// getter reads exactly one of the two entries.
        /// </summary>
        internal static string autodesk_spec_aec_weightPerUnitLength_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:weightPerUnitLength-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "autodesk.spec.data:identifier-1.0.0" is the single accessor in this file under the
        /// autodesk.spec.data namespace. It has one versioned entry and no draft beside it here.
        /// </summary>
        internal static string autodesk_spec_data_identifier_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.data:identifier-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here the name part follows "autodesk.spec:" directly, giving
        /// autodesk_spec_discipline_1_0_0. The per-discipline keys below use the namespace
        /// "autodesk.spec.discipline:" and add one more segment, such as _architecture_, before the
        /// version.
        /// </summary>
        internal static string autodesk_spec_discipline_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:discipline-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each version is its own key and its own property. Reading the 2.0.0 accessor never falls
        /// back to 1.0.0 or draft, because the getter passes exactly one literal and nothing else.
        /// </summary>
        internal static string autodesk_spec_discipline_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:discipline-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys of the form "autodesk.spec.discipline:&lt;name&gt;-&lt;version&gt;" start here with
        /// architecture. Because both '.' and ':' map to '_', the same property name would also
        /// come from "autodesk.spec:discipline.architecture-1.0.0". When adding a key, check that
        /// its derived name is not already used in the class.
        /// </summary>
        internal static string autodesk_spec_discipline_architecture_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:architecture-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Second numbered entry for architecture, read with the literal
        /// "autodesk.spec.discipline:architecture-2.0.0". It is independent of the 1.0.0 entry
        /// above, and either can change without affecting the other.
        /// </summary>
        internal static string autodesk_spec_discipline_architecture_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:architecture-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Draft entry for architecture. Together with 1.0.0 and 2.0.0 it completes the
        /// three-accessor pattern that every discipline in this file repeats.
        /// </summary>
        internal static string autodesk_spec_discipline_architecture_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:architecture-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// The draft for the discipline key itself appears among the per-discipline names because
        /// declarations follow the alphabetical order of property names: discipline_draft falls
        /// between discipline_architecture_ and discipline_electrical_. Declaration order has no
        /// effect on which resource any getter reads.
        /// </summary>
        internal static string autodesk_spec_discipline_draft {
            get {
                return ResourceManager.GetString("autodesk.spec:discipline-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Electrical group, with 1.0.0, 2.0.0 and draft accessors. The key literal keeps the
        /// camel-case and lower-case spelling exactly as written, and the property name copies it
        /// without change apart from the separator rule.
        /// </summary>
        internal static string autodesk_spec_discipline_electrical_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:electrical-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pattern as 1.0.0, with only the version digits in the literal changed to 2.0.0. The
        /// property name changes only in its last three segments.
        /// </summary>
        internal static string autodesk_spec_discipline_electrical_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:electrical-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Electrical draft, read with "autodesk.spec.discipline:electrical-draft". Renaming this
        /// property would not change the key it reads, because the lookup uses only the string
        /// literal.
        /// </summary>
        internal static string autodesk_spec_discipline_electrical_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:electrical-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Energy group: "autodesk.spec.discipline:energy-1.0.0" maps to
        /// autodesk_spec_discipline_energy_1_0_0, followed by 2.0.0 and draft accessors built the
        /// same way.
        /// </summary>
        internal static string autodesk_spec_discipline_energy_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:energy-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Energy 2.0.0 entry. It is a separate lookup from 1.0.0, so callers that want a given
        /// version must pick this property by name.
        /// </summary>
        internal static string autodesk_spec_discipline_energy_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:energy-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Energy draft entry. Its suffix is the word draft instead of a number, so no version
        /// digits appear in either the key or the name.
        /// </summary>
        internal static string autodesk_spec_discipline_energy_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:energy-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Group named hvac in the keys, kept in lower case exactly as in the literal. It has the
        /// same 1.0.0, 2.0.0 and draft trio as the other disciplines.
        /// </summary>
        internal static string autodesk_spec_discipline_hvac_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:hvac-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// hvac 2.0.0, read with "autodesk.spec.discipline:hvac-2.0.0".
        /// </summary>
        internal static string autodesk_spec_discipline_hvac_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:hvac-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// hvac draft. Like every getter here, it returns the lookup result directly without any
        /// check or conversion.
        /// </summary>
        internal static string autodesk_spec_discipline_hvac_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:hvac-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Infrastructure group, keyed "autodesk.spec.discipline:infrastructure-&lt;version&gt;",
        /// with 1.0.0, 2.0.0 and draft accessors in that order.
        /// </summary>
        internal static string autodesk_spec_discipline_infrastructure_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:infrastructure-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Infrastructure 2.0.0; the property name and the key differ only by the separator
        /// mapping.
        /// </summary>
        internal static string autodesk_spec_discipline_infrastructure_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:infrastructure-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Infrastructure draft entry.
        /// </summary>
        internal static string autodesk_spec_discipline_infrastructure_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:infrastructure-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Piping group. Its three accessors follow the same pattern, and each reads a separate
        /// resource entry.
        /// </summary>
        internal static string autodesk_spec_discipline_piping_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:piping-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Piping 2.0.0, read with "autodesk.spec.discipline:piping-2.0.0".
        /// </summary>
        internal static string autodesk_spec_discipline_piping_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:piping-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Piping draft entry.
        /// </summary>
        internal static string autodesk_spec_discipline_piping_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:piping-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Structural group, the last discipline in this file, again with 1.0.0, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_discipline_structural_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:structural-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Structural 2.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_discipline_structural_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:structural-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Structural draft, the final accessor under the autodesk.spec.discipline namespace before
        /// the measurable keys begin.
        /// </summary>
        internal static string autodesk_spec_discipline_structural_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.discipline:structural-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys under "autodesk.spec.measurable:" begin with currency, which has three numbered
        /// versions plus a draft. These are distinct from the "autodesk.unit.dimension:currency"
        /// keys further down, even though both names contain currency.
        /// </summary>
        internal static string autodesk_spec_measurable_currency_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.measurable:currency-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Currency 2.0.0, a separate entry from 1.0.0 and 3.0.0.
        /// </summary>
        internal static string autodesk_spec_measurable_currency_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.measurable:currency-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Currency 3.0.0 maps to autodesk_spec_measurable_currency_3_0_0. This is the highest
        /// numbered currency version exposed in this file.
        /// </summary>
        internal static string autodesk_spec_measurable_currency_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.measurable:currency-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Currency draft under the measurable namespace.
        /// </summary>
        internal static string autodesk_spec_measurable_currency_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.measurable:currency-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digits in numberRanged0to1 belong to the name segment, not the version. In the key,
        /// only the part after the hyphen is the version, but in the property name both become
        /// plain underscore-separated text: ..._numberRanged0to1_1_0_0.
        /// </summary>
        internal static string autodesk_spec_measurable_numberRanged0to1_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.measurable:numberRanged0to1-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Draft counterpart of numberRanged0to1, read with
        /// "autodesk.spec.measurable:numberRanged0to1-draft".
        /// </summary>
        internal static string autodesk_spec_measurable_numberRanged0to1_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.measurable:numberRanged0to1-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys under "autodesk.spec.product:" start with area. This file gives area accessors for
        /// 1.0.0, 3.0.0, 4.0.0 and draft, and each reads only its own literal key.
        /// </summary>
        internal static string autodesk_spec_product_area_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:area-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Area 3.0.0, read with "autodesk.spec.product:area-3.0.0".
        /// </summary>
        internal static string autodesk_spec_product_area_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:area-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Area 4.0.0 maps to autodesk_spec_product_area_4_0_0.
        /// </summary>
        internal static string autodesk_spec_product_area_4_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:area-4.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Area draft entry.
        /// </summary>
        internal static string autodesk_spec_product_area_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.product:area-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Density follows the same version set as area: 1.0.0, 3.0.0, 4.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_product_density_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:density-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Density 3.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_product_density_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:density-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Density 4.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_product_density_4_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:density-4.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Density draft entry.
        /// </summary>
        internal static string autodesk_spec_product_density_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.product:density-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Inertia is exposed as 1.0.0, 1.0.1 and 2.0.0, with no draft accessor in this file.
        /// </summary>
        internal static string autodesk_spec_product_inertia_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:inertia-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// A patch-level change is still a different key. "inertia-1.0.1" and "inertia-1.0.0" read
        /// separate entries, and the names differ only in their last segment, _1 against _0.
        /// </summary>
        internal static string autodesk_spec_product_inertia_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:inertia-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Inertia 2.0.0 maps to autodesk_spec_product_inertia_2_0_0.
        /// </summary>
        internal static string autodesk_spec_product_inertia_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:inertia-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This file exposes length under the product namespace as 3.0.0 and 4.0.0. Product length
        /// is a separate key from "autodesk.unit.dimension:length" further down.
        /// </summary>
        internal static string autodesk_spec_product_length_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:length-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Length 4.0.0, read with "autodesk.spec.product:length-4.0.0".
        /// </summary>
        internal static string autodesk_spec_product_length_4_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:length-4.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Product mass has 1.0.0, 3.0.0, 4.0.0 and draft accessors. These are distinct from the
        /// unit dimension mass keys later in the file.
        /// </summary>
        internal static string autodesk_spec_product_mass_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:mass-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass 3.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_product_mass_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:mass-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass 4.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_product_mass_4_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:mass-4.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass draft entry under the product namespace.
        /// </summary>
        internal static string autodesk_spec_product_mass_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.product:mass-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Volume repeats the area, density and mass version set: 1.0.0, 3.0.0, 4.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_product_volume_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:volume-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Volume 3.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_product_volume_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:volume-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Volume 4.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_product_volume_4_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.product:volume-4.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Volume draft, the last accessor under "autodesk.spec.product:".
        /// </summary>
        internal static string autodesk_spec_product_volume_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.product:volume-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys under "autodesk.spec.reference:" hold image, with four numbered versions and a
        /// draft. This group is separate from the "autodesk.spec:spec.reference" keys below, whose
        /// names are autodesk_spec_spec_reference_*.
        /// </summary>
        internal static string autodesk_spec_reference_image_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.reference:image-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Image 2.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_reference_image_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.reference:image-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Image 3.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_reference_image_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.reference:image-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Image 4.0.0, the highest numbered image version here.
        /// </summary>
        internal static string autodesk_spec_reference_image_4_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.reference:image-4.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Image draft entry.
        /// </summary>
        internal static string autodesk_spec_reference_image_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.reference:image-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// In "autodesk.spec:spec-1.0.0", the name segment spec repeats the last namespace part, so
        /// the property name contains spec twice: autodesk_spec_spec_1_0_0.
        /// </summary>
        internal static string autodesk_spec_spec_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Spec 2.0.0; its draft counterpart is declared further down, after the date and datetime
        /// entries.
        /// </summary>
        internal static string autodesk_spec_spec_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// In "autodesk.spec:spec.bool-1.0.0", the dot inside the name segment also becomes '_',
        /// giving autodesk_spec_spec_bool_1_0_0. The name alone cannot show which separator the key
        /// used, so read the literal when tracing which resource a property returns.
        /// </summary>
        internal static string autodesk_spec_spec_bool_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.bool-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// A minor version, 1.1.0, is a separate key from 1.0.0 and 2.0.0, and each getter reads
        /// only its own entry.
        /// </summary>
        internal static string autodesk_spec_spec_bool_1_1_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.bool-1.1.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bool 2.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_bool_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.bool-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Date and datetime are independent keys. spec.datetime is a different name segment, not a
        /// variant or suffix of spec.date.
        /// </summary>
        internal static string autodesk_spec_spec_date_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.date-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Datetime 1.0.0, read with "autodesk.spec:spec.datetime-1.0.0".
        /// </summary>
        internal static string autodesk_spec_spec_datetime_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.datetime-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The draft for the plain spec key sorts after datetime and before enum in the
        /// alphabetical order of property names. Its literal is "autodesk.spec:spec-draft".
        /// </summary>
        internal static string autodesk_spec_spec_draft {
            get {
                return ResourceManager.GetString("autodesk.spec:spec-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Enum is exposed as 1.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_spec_enum_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.enum-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Enum draft entry.
        /// </summary>
        internal static string autodesk_spec_spec_enum_draft {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.enum-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// int64 keeps its digits in the name segment; the version follows the hyphen. It has four
        /// numbered versions, 1.0.0, 2.0.0, 2.1.0 and 3.0.0, plus a draft.
        /// </summary>
        internal static string autodesk_spec_spec_int64_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.int64-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// int64 2.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_int64_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.int64-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// int64 2.1.0 maps to autodesk_spec_spec_int64_2_1_0 and is a separate lookup from 2.0.0.
        /// </summary>
        internal static string autodesk_spec_spec_int64_2_1_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.int64-2.1.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// int64 3.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_int64_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.int64-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// int64 draft entry.
        /// </summary>
        internal static string autodesk_spec_spec_int64_draft {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.int64-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Measurable uses the same version set as int64: 1.0.0, 2.0.0, 2.1.0, 3.0.0 and draft. The
        /// key is "autodesk.spec:spec.measurable-…", which is separate from the
        /// "autodesk.spec.measurable:" namespace used for currency above.
        /// </summary>
        internal static string autodesk_spec_spec_measurable_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.measurable-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Measurable 2.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_measurable_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.measurable-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Measurable 2.1.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_measurable_2_1_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.measurable-2.1.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Measurable 3.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_measurable_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.measurable-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Measurable draft entry.
        /// </summary>
        internal static string autodesk_spec_spec_measurable_draft {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.measurable-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reference is exposed as 1.0.0, 1.1.0, 2.0.0 and 3.0.0, with no draft accessor in this
        /// file.
        /// </summary>
        internal static string autodesk_spec_spec_reference_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.reference-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reference 1.1.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_reference_1_1_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.reference-1.1.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reference 2.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_reference_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.reference-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reference 3.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_reference_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.reference-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// String uses the same version set as int64 and measurable: 1.0.0, 2.0.0, 2.1.0, 3.0.0 and
        /// draft.
        /// </summary>
        internal static string autodesk_spec_spec_string_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.string-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// String 2.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_string_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.string-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// String 2.1.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_string_2_1_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.string-2.1.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// String 3.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_spec_string_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.string-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// String draft entry.
        /// </summary>
        internal static string autodesk_spec_spec_string_draft {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.string-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "autodesk.spec:spec.uri-1.0.0" is the single uri accessor in this file.
        /// </summary>
        internal static string autodesk_spec_spec_uri_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.uri-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The camel-case segment withUnits is copied unchanged into both the key and the property
        /// name. The name ends in _withUnits_1_0_0.
        /// </summary>
        internal static string autodesk_spec_spec_withUnits_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec:spec.withUnits-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// "autodesk.spec.string:url-…" is a different namespace from
        /// "autodesk.spec:spec.string-…". Its names begin autodesk_spec_string_url_, not
        /// autodesk_spec_spec_string_, so check the middle segment before choosing a property.
        /// </summary>
        internal static string autodesk_spec_string_url_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.string:url-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// url 2.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_string_url_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.string:url-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// url 3.0.0 entry.
        /// </summary>
        internal static string autodesk_spec_string_url_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.string:url-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// url draft, the last accessor whose key starts with autodesk.spec.
        /// </summary>
        internal static string autodesk_spec_string_url_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.string:url-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys in the "autodesk.unit" namespaces begin here. "autodesk.unit:dimension-1.0.0" maps
        /// to autodesk_unit_dimension_1_0_0, using the same separator rule as the spec keys.
        /// </summary>
        internal static string autodesk_unit_dimension_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit:dimension-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dimension 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_dimension_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit:dimension-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// "autodesk.unit.dimension:currency-…" has its own 1.0.0, 2.0.0 and draft entries. These
        /// are unrelated in this code to the spec.measurable currency accessors above.
        /// </summary>
        internal static string autodesk_unit_dimension_currency_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:currency-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unit-dimension currency 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_dimension_currency_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:currency-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unit-dimension currency draft entry.
        /// </summary>
        internal static string autodesk_unit_dimension_currency_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:currency-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// The draft of the dimension key itself sorts between the currency and electricCurrent
        /// names because declarations follow alphabetical order of property names.
        /// </summary>
        internal static string autodesk_unit_dimension_draft {
            get {
                return ResourceManager.GetString("autodesk.unit:dimension-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// electricCurrent keeps its camel case in the key, and each of its three entries is read
        /// with an exact literal.
        /// </summary>
        internal static string autodesk_unit_dimension_electricCurrent_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:electricCurrent-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// electricCurrent 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_dimension_electricCurrent_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:electricCurrent-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// electricCurrent draft entry.
        /// </summary>
        internal static string autodesk_unit_dimension_electricCurrent_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:electricCurrent-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unit-dimension length, with 1.0.0, 2.0.0 and draft. These are separate from the product
        /// length 3.0.0 and 4.0.0 accessors.
        /// </summary>
        internal static string autodesk_unit_dimension_length_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:length-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unit-dimension length 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_dimension_length_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:length-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unit-dimension length draft entry.
        /// </summary>
        internal static string autodesk_unit_dimension_length_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:length-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// luminousIntensity follows the same three-entry pattern as the other dimensions.
        /// </summary>
        internal static string autodesk_unit_dimension_luminousIntensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:luminousIntensity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// luminousIntensity 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_dimension_luminousIntensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:luminousIntensity-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// luminousIntensity draft entry.
        /// </summary>
        internal static string autodesk_unit_dimension_luminousIntensity_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:luminousIntensity-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unit-dimension mass, separate from the "autodesk.spec.product:mass" keys above.
        /// </summary>
        internal static string autodesk_unit_dimension_mass_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:mass-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unit-dimension mass 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_dimension_mass_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:mass-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unit-dimension mass draft entry.
        /// </summary>
        internal static string autodesk_unit_dimension_mass_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:mass-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Temperature dimension, with 1.0.0, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_dimension_temperature_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:temperature-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Temperature 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_dimension_temperature_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:temperature-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Temperature draft entry.
        /// </summary>
        internal static string autodesk_unit_dimension_temperature_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:temperature-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Time dimension, the last dimension group in this file.
        /// </summary>
        internal static string autodesk_unit_dimension_time_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:time-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Time 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_dimension_time_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:time-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Time draft entry.
        /// </summary>
        internal static string autodesk_unit_dimension_time_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.dimension:time-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// "autodesk.unit:factor-1.0.0" starts the factor keys. The separator rule makes this name
        /// a prefix of the autodesk_unit_factor_prefix_* and autodesk_unit_factor_pi_* names below,
        /// even though those keys use the "autodesk.unit.factor" namespace instead.
        /// </summary>
        internal static string autodesk_unit_factor_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit:factor-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Factor 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit:factor-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// In "autodesk.unit:factor.derived-1.0.0", the dot before derived becomes '_'. A key
        /// "autodesk.unit.factor:derived-1.0.0" would map to the same property name, so check for
        /// clashes before adding such a key.
        /// </summary>
        internal static string autodesk_unit_factor_derived_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit:factor.derived-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Patch version 1.0.1 of factor.derived is its own entry.
        /// </summary>
        internal static string autodesk_unit_factor_derived_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit:factor.derived-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// factor.derived 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_derived_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit:factor.derived-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// factor.derived draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_derived_draft {
            get {
                return ResourceManager.GetString("autodesk.unit:factor.derived-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// factor-draft sorts after factor_derived_draft because "de" comes before "dr" in the
        /// alphabetical order of names.
        /// </summary>
        internal static string autodesk_unit_factor_draft {
            get {
                return ResourceManager.GetString("autodesk.unit:factor-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// nineFifths is used as the name segment exactly as spelled. It has 1.0.0, 2.0.0 and draft
        /// entries under "autodesk.unit.factor:".
        /// </summary>
        internal static string autodesk_unit_factor_nineFifths_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor:nineFifths-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// nineFifths 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_nineFifths_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor:nineFifths-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// nineFifths draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_nineFifths_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor:nineFifths-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// pi under "autodesk.unit.factor:", with 1.0.0, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_factor_pi_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor:pi-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// pi 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_pi_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor:pi-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// pi draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_pi_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor:pi-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// The prefix keys add a fourth namespace part, "autodesk.unit.factor.prefix:", giving
        /// names such as autodesk_unit_factor_prefix_atto_1_0_0. Each prefix has 1.0.0, 1.0.1,
        /// 2.0.0 and draft accessors.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_atto_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:atto-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// atto 1.0.1 is read separately from 1.0.0.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_atto_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:atto-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// atto 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_atto_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:atto-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// atto draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_atto_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:atto-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// centi repeats the four-accessor prefix pattern.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_centi_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:centi-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// centi 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_centi_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:centi-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// centi 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_centi_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:centi-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// centi draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_centi_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:centi-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// deci, the same four accessors.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_deci_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:deci-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// deci 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_deci_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:deci-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// deci 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_deci_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:deci-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// deci draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_deci_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:deci-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// deka, the same four accessors.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_deka_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:deka-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// deka 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_deka_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:deka-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// deka 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_deka_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:deka-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// deka draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_deka_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:deka-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// exa, the same four accessors.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_exa_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:exa-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// exa 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_exa_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:exa-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// exa 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_exa_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:exa-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// exa draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_exa_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:exa-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// femto, the same four accessors.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_femto_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:femto-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// femto 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_femto_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:femto-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// femto 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_femto_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:femto-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// femto draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_femto_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:femto-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// giga, the same four accessors.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_giga_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:giga-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// giga 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_giga_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:giga-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// giga 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_giga_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:giga-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// giga draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_giga_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:giga-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// hecto, the same four accessors.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_hecto_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:hecto-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// hecto 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_hecto_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:hecto-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// hecto 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_hecto_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:hecto-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// hecto draft entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_hecto_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:hecto-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// kilo, the last prefix group in alphabetical order here, with the same four accessors.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_kilo_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:kilo-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// kilo 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_kilo_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:kilo-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// kilo 2.0.0 entry.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_kilo_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:kilo-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// kilo draft is the final accessor. Like every getter in this class, it returns the
        /// ResourceManager.GetString result for its literal key and the current resourceCulture.
        /// </summary>
        internal static string autodesk_unit_factor_prefix_kilo_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.factor.prefix:kilo-draft", resourceCulture);
            }
        }
    }
}
