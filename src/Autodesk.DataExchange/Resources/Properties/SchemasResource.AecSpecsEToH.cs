/*
 * Exposes stored schema texts as read-only static string properties, one per schema identifier.
 * The identifiers cover AEC electrical, energy and HVAC specs plus several plain aec specs, each
 * in one or more versions. Every getter passes one fixed key, such as
 * "autodesk.spec.aec.energy:energy-2.0.1", together with resourceCulture to
 * ResourceManager.GetString, and returns that call's result. Each read repeats the lookup; nothing
 * is cached, and the only state involved is those two class members. The getters have no required
 * call order and do not depend on each other, so a caller picks a schema by picking the property
 * for the exact version it needs.
 */
namespace Autodesk.DataExchange.Resources.Properties
{
    internal partial class SchemasResource
    {

        /// <summary>
        /// Each property name is its lookup key with every '.', ':' and '-' turned into '_'. For
        /// example, "autodesk.spec.aec.electrical:luminousFlux-2.0.0" becomes
        /// autodesk_spec_aec_electrical_luminousFlux_2_0_0. Renaming a property does not change
        /// which entry is read, but editing the quoted key does.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_luminousFlux_2_0_0 {
            get {
                // The key is passed exactly as written, so it has to match the stored entry's name
                // exactly. That includes the colon between the namespace part and the spec name
                // and the hyphen before the version.
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminousFlux-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Each version is its own entry. This getter asks only for the 3.0.0 key and never for
        /// 2.0.0 or the draft, so a caller that needs a particular schema revision must read that
        /// revision's property.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_luminousFlux_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminousFlux-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The luminousIntensity family here has 1.0.0, 2.0.0, 3.0.0 and draft. Which versions one
        /// spec has says nothing about another spec's versions, so check each family's own list
        /// before relying on a version.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_luminousIntensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminousIntensity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_luminousIntensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminousIntensity-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_luminousIntensity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminousIntensity-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Draft entries use the literal suffix "-draft" in place of a numeric version, so the
        /// property ends in _draft. It is a separate key beside the numbered versions and replaces
        /// none of them.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_luminousIntensity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:luminousIntensity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The key's namespace is "autodesk.spec.aec.electrical" and the spec is "potential". The
        /// separate key "autodesk.spec.aec:electricalPotential" further down is a different string
        /// and reads a different entry, even though both names mention potential.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_potential_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:potential-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Only the digits differ from the 1.0.0 getter above: "potential-2.0.0" becomes
        /// potential_2_0_0. Copying a getter and changing the name without also changing the quoted
        /// key would leave two properties reading the same entry.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_potential_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:potential-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_potential_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:potential-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Like every draft getter, this repeats the lookup for the draft key on each read. A
        /// caller that needs the text several times can keep the returned string in a local instead
        /// of reading the property again.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_potential_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:potential-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The power family carries patch versions as well as major ones: 1.0.0, 1.0.1, 2.0.0,
        /// 2.0.1, 3.0.0 and draft. Each has its own accessor, and the names differ only in their
        /// last digits.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_power_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:power-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// "power-1.0.1" maps to power_1_0_1. This getter and the 1.0.0 one above differ by a
        /// single character in both the name and the key, which makes them easy to swap by mistake.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_power_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:power-1.0.1", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_power_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:power-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// 2.0.1 is a distinct entry from 2.0.0. Reading it never yields the 2.0.0 text unless the
        /// stored entries themselves hold the same content.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_power_2_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:power-2.0.1", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_power_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:power-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft key sits beside five numbered power keys. Which of them a caller reads is
        /// decided only by the property it names.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_power_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:power-draft", resourceCulture);
            }
        }

        /// <summary>
        /// Camel-cased spec names pass through unchanged, so "powerDensity" stays powerDensity in
        /// the property name. Only the separators around it are rewritten.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_powerDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:powerDensity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_powerDensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:powerDensity-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_powerDensity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:powerDensity-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Only numbered versions 1.0.0 through 3.0.0 of powerPerLength are exposed in this class,
        /// and there is no powerPerLength draft accessor to read.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_powerPerLength_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:powerPerLength-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_powerPerLength_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:powerPerLength-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_powerPerLength_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:powerPerLength-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// "autodesk.spec.aec.electrical:resistivity" is a different key from
        /// "autodesk.spec.aec:electricalResistivity" further down. As with potential, the two
        /// property names differ in where the underscore falls: electrical_resistivity versus
        /// electricalResistivity.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_resistivity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:resistivity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_resistivity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:resistivity-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_resistivity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:resistivity-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The resistivity draft getter follows the same pattern as the numbered ones, with
        /// "-draft" in the key mapping to _draft in the name.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_resistivity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:resistivity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The getter has no branches. Its result depends only on the fixed key, the value of
        /// resourceCulture when the call is made, and the stored entries, so a change to
        /// resourceCulture affects every later read.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_temperature_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:temperature-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Version 2.0.0 of the electrical temperature spec reads its own key and has no link to
        /// the 1.0.0 or 3.0.0 entries beside it.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_temperature_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:temperature-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_temperature_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:temperature-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_temperature_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:temperature-draft", resourceCulture);
            }
        }

        /// <summary>
        /// temperatureDifference and temperature share a prefix, but each key names a whole spec.
        /// The lookup is for the exact string, not a prefix, so the temperature getters never read
        /// a temperatureDifference entry.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_temperatureDifference_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:temperatureDifference-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_temperatureDifference_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:temperatureDifference-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_temperatureDifference_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:temperatureDifference-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft key for temperatureDifference ends with "-draft". The matching property name
        /// ends with _draft, following the same separator rule.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_temperatureDifference_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:temperatureDifference-draft", resourceCulture);
            }
        }

        /// <summary>
        /// wattage and power are separate spec names with separate keys, and nothing in these
        /// getters links one to the other. Wattage has 1.0.0 through 3.0.0 here and no draft
        /// accessor.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_wattage_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:wattage-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_wattage_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:wattage-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_wattage_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:wattage-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// wireDiameter follows the four-entry pattern of 1.0.0, 2.0.0, 3.0.0 and draft, each read
        /// through its own fixed key.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_wireDiameter_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:wireDiameter-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_wireDiameter_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:wireDiameter-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electrical_wireDiameter_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:wireDiameter-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The last getter in the electrical namespace. The keys after it change namespace, so the
        /// segment between aec and the spec name changes too.
        /// </summary>
        internal static string autodesk_spec_aec_electrical_wireDiameter_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.electrical:wireDiameter-draft", resourceCulture);
            }
        }

        /// <summary>
        /// In "autodesk.spec.aec:electricalPotential" the colon comes straight after aec, so the
        /// property name is autodesk_spec_aec_electricalPotential_1_0_0. Only 1.0.0 and draft are
        /// exposed for this key.
        /// </summary>
        internal static string autodesk_spec_aec_electricalPotential_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:electricalPotential-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Draft for the plain-aec electricalPotential key. It is separate from
        /// autodesk_spec_aec_electrical_potential_draft above, even though the two names differ by
        /// a single underscore.
        /// </summary>
        internal static string autodesk_spec_aec_electricalPotential_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:electricalPotential-draft", resourceCulture);
            }
        }

        /// <summary>
        /// Same structure as electricalPotential: the plain aec namespace with a camel-cased spec
        /// name, giving 1.0.0 and draft accessors only.
        /// </summary>
        internal static string autodesk_spec_aec_electricalResistivity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:electricalResistivity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_electricalResistivity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:electricalResistivity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The namespace is "autodesk.spec.aec.energy" and the spec is also named energy, which
        /// gives the repeated energy_energy in the property name. Both parts come from the key and
        /// neither can be dropped.
        /// </summary>
        internal static string autodesk_spec_aec_energy_energy_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:energy-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_energy_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:energy-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// energy has three 2.x revisions, 2.0.0, 2.0.1 and 2.0.2, and each is its own entry.
        /// </summary>
        internal static string autodesk_spec_aec_energy_energy_2_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:energy-2.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Traced through the mapping, "energy-2.0.2" becomes energy_2_0_2. Every separator is
        /// replaced, so the version part takes three digit groups joined by underscores.
        /// </summary>
        internal static string autodesk_spec_aec_energy_energy_2_0_2 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:energy-2.0.2", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_energy_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:energy-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The energy family ends with a draft entry after 3.0.0. The draft key carries no number,
        /// so nothing in the key orders it against the numbered versions.
        /// </summary>
        internal static string autodesk_spec_aec_energy_energy_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:energy-draft", resourceCulture);
            }
        }

        /// <summary>
        /// heatCapacityPerArea has numbered versions 1.0.0 through 3.0.0 plus draft, each read
        /// through its own accessor.
        /// </summary>
        internal static string autodesk_spec_aec_energy_heatCapacityPerArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatCapacityPerArea-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_heatCapacityPerArea_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatCapacityPerArea-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_heatCapacityPerArea_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatCapacityPerArea-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_heatCapacityPerArea_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatCapacityPerArea-draft", resourceCulture);
            }
        }

        /// <summary>
        /// heatFluxDensity has only 1.0.0 and 2.0.0 here, with no 3.0.0 or draft accessor.
        /// </summary>
        internal static string autodesk_spec_aec_energy_heatFluxDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatFluxDensity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_heatFluxDensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatFluxDensity-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// heatingValue likewise stops at 2.0.0, and both of its getters read keys in the energy
        /// namespace.
        /// </summary>
        internal static string autodesk_spec_aec_energy_heatingValue_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatingValue-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_heatingValue_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatingValue-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// This energy-namespace heatTransferCoefficient is separate from the key
        /// "autodesk.spec.aec:heatTransferCoefficient-1.0.0" further down. The two property names
        /// differ only by the _energy segment.
        /// </summary>
        internal static string autodesk_spec_aec_energy_heatTransferCoefficient_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatTransferCoefficient-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_heatTransferCoefficient_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatTransferCoefficient-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_heatTransferCoefficient_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatTransferCoefficient-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// heatTransferCoefficient is one of the families that reaches 4.0.0; fillPattern is the
        /// other one in this class. The 4.0.0 key is looked up the same way as the lower versions.
        /// </summary>
        internal static string autodesk_spec_aec_energy_heatTransferCoefficient_4_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatTransferCoefficient-4.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft accessor for the energy heatTransferCoefficient family sits after its 4.0.0
        /// getter, and is still a separate key.
        /// </summary>
        internal static string autodesk_spec_aec_energy_heatTransferCoefficient_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:heatTransferCoefficient-draft", resourceCulture);
            }
        }

        /// <summary>
        /// isothermalMoistureCapacity uses the usual set of 1.0.0, 2.0.0, 3.0.0 and draft in the
        /// energy namespace.
        /// </summary>
        internal static string autodesk_spec_aec_energy_isothermalMoistureCapacity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:isothermalMoistureCapacity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_isothermalMoistureCapacity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:isothermalMoistureCapacity-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_isothermalMoistureCapacity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:isothermalMoistureCapacity-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_isothermalMoistureCapacity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:isothermalMoistureCapacity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// permeability follows the same four-entry pattern, and each entry is read independently
        /// on every access.
        /// </summary>
        internal static string autodesk_spec_aec_energy_permeability_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:permeability-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_permeability_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:permeability-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_permeability_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:permeability-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_permeability_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:permeability-draft", resourceCulture);
            }
        }

        /// <summary>
        /// specificHeat has 1.0.0 through 3.0.0 plus draft in the energy namespace.
        /// </summary>
        internal static string autodesk_spec_aec_energy_specificHeat_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:specificHeat-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_specificHeat_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:specificHeat-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_specificHeat_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:specificHeat-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_specificHeat_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:specificHeat-draft", resourceCulture);
            }
        }

        /// <summary>
        /// specificHeatOfVaporization is not a version of specificHeat. Its key names a different
        /// spec, so the two families never read the same entry.
        /// </summary>
        internal static string autodesk_spec_aec_energy_specificHeatOfVaporization_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:specificHeatOfVaporization-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_specificHeatOfVaporization_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:specificHeatOfVaporization-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_specificHeatOfVaporization_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:specificHeatOfVaporization-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_specificHeatOfVaporization_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:specificHeatOfVaporization-draft", resourceCulture);
            }
        }

        /// <summary>
        /// thermalConductivity is another four-entry energy family. Each getter returns only what
        /// its own key yields for the current resourceCulture.
        /// </summary>
        internal static string autodesk_spec_aec_energy_thermalConductivity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalConductivity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalConductivity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalConductivity-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalConductivity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalConductivity-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalConductivity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalConductivity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// Long spec names are copied into the property name in full with no shortening. The
        /// property name therefore grows with the key, and the two must stay in step if either is
        /// changed.
        /// </summary>
        internal static string autodesk_spec_aec_energy_thermalGradientCoefficientForMoistureCapacity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalGradientCoefficientForMoistureCapacity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalGradientCoefficientForMoistureCapacity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalGradientCoefficientForMoistureCapacity-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalGradientCoefficientForMoistureCapacity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalGradientCoefficientForMoistureCapacity-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalGradientCoefficientForMoistureCapacity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalGradientCoefficientForMoistureCapacity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// thermalMass follows the usual 1.0.0 to 3.0.0 plus draft pattern.
        /// </summary>
        internal static string autodesk_spec_aec_energy_thermalMass_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalMass-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalMass_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalMass-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalMass_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalMass-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalMass_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalMass-draft", resourceCulture);
            }
        }

        /// <summary>
        /// thermalResistance is the last energy-namespace family here. Its getters read
        /// "autodesk.spec.aec.energy:thermalResistance-" keys with the version appended.
        /// </summary>
        internal static string autodesk_spec_aec_energy_thermalResistance_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalResistance-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalResistance_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalResistance-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalResistance_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalResistance-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_energy_thermalResistance_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.energy:thermalResistance-draft", resourceCulture);
            }
        }

        /// <summary>
        /// From here several keys use the plain autodesk.spec.aec namespace, so the property has no
        /// segment between aec and the spec name. For example, "autodesk.spec.aec:factor-1.0.0"
        /// gives autodesk_spec_aec_factor_1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_factor_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:factor-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_factor_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:factor-draft", resourceCulture);
            }
        }

        /// <summary>
        /// fillPattern has the widest numbered range among the plain aec specs here, running 1.0.0
        /// through 4.0.0 plus draft.
        /// </summary>
        internal static string autodesk_spec_aec_fillPattern_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:fillPattern-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_fillPattern_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:fillPattern-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_fillPattern_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:fillPattern-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Version 4.0.0 maps to fillPattern_4_0_0. Each of the five fillPattern getters reads only
        /// its own key.
        /// </summary>
        internal static string autodesk_spec_aec_fillPattern_4_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:fillPattern-4.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_fillPattern_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:fillPattern-draft", resourceCulture);
            }
        }

        /// <summary>
        /// fixtureUnits exposes 1.0.0 and draft only.
        /// </summary>
        internal static string autodesk_spec_aec_fixtureUnits_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:fixtureUnits-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_fixtureUnits_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:fixtureUnits-draft", resourceCulture);
            }
        }

        /// <summary>
        /// flow exposes 1.0.0 and draft. Its key contains no sub-namespace, so the name reads
        /// autodesk_spec_aec_flow.
        /// </summary>
        internal static string autodesk_spec_aec_flow_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:flow-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_flow_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:flow-draft", resourceCulture);
            }
        }

        /// <summary>
        /// force follows the same two-entry pattern of 1.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_force_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:force-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_force_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:force-draft", resourceCulture);
            }
        }

        /// <summary>
        /// frequency has 1.0.0 and 2.0.0 but no draft accessor in this class.
        /// </summary>
        internal static string autodesk_spec_aec_frequency_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:frequency-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_frequency_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:frequency-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// friction exposes 1.0.0 and draft in the plain aec namespace.
        /// </summary>
        internal static string autodesk_spec_aec_friction_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:friction-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_friction_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:friction-draft", resourceCulture);
            }
        }

        /// <summary>
        /// heatGain exposes 1.0.0 and draft. It is a separate spec from heatingLoad below, even
        /// though both are read the same way.
        /// </summary>
        internal static string autodesk_spec_aec_heatGain_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:heatGain-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_heatGain_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:heatGain-draft", resourceCulture);
            }
        }

        /// <summary>
        /// heatingLoad exposes 1.0.0 and draft. The heatingLoadDividedByArea keys below are
        /// different strings, not versions of this one.
        /// </summary>
        internal static string autodesk_spec_aec_heatingLoad_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:heatingLoad-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_heatingLoad_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:heatingLoad-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The "DividedBy" part is part of the spec name and passes into the property name
        /// unchanged, giving heatingLoadDividedByArea_1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_heatingLoadDividedByArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:heatingLoadDividedByArea-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_heatingLoadDividedByArea_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:heatingLoadDividedByArea-draft", resourceCulture);
            }
        }

        /// <summary>
        /// Only 1.0.0 is exposed for this plain-aec key. The energy-namespace
        /// heatTransferCoefficient properties above read different entries.
        /// </summary>
        internal static string autodesk_spec_aec_heatTransferCoefficient_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:heatTransferCoefficient-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// hvac keys follow the same mapping: "autodesk.spec.aec.hvac:airFlow-1.0.0" becomes
        /// autodesk_spec_aec_hvac_airFlow_1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_airFlow_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlow-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// airFlow carries a 1.0.1 patch entry between 1.0.0 and 2.0.0, and it is read through its
        /// own key.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_airFlow_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlow-1.0.1", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlow_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlow-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlow_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlow-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlow_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlow-draft", resourceCulture);
            }
        }

        /// <summary>
        /// airFlowDensity has the same version set as airFlow: 1.0.0, 1.0.1, 2.0.0, 3.0.0 and
        /// draft.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_airFlowDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDensity-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDensity_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDensity-1.0.1", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDensity-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDensity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDensity-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDensity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDensity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// airFlowDividedByCoolingLoad has no 1.0.1 entry here, only 1.0.0, 2.0.0, 3.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_airFlowDividedByCoolingLoad_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDividedByCoolingLoad-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDividedByCoolingLoad_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDividedByCoolingLoad-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDividedByCoolingLoad_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDividedByCoolingLoad-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDividedByCoolingLoad_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDividedByCoolingLoad-draft", resourceCulture);
            }
        }

        /// <summary>
        /// airFlowDividedByVolume includes a 1.0.1 entry, like airFlow and airFlowDensity.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_airFlowDividedByVolume_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDividedByVolume-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDividedByVolume_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDividedByVolume-1.0.1", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDividedByVolume_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDividedByVolume-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDividedByVolume_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDividedByVolume-3.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_airFlowDividedByVolume_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:airFlowDividedByVolume-draft", resourceCulture);
            }
        }

        /// <summary>
        /// angularSpeed in the hvac namespace has 1.0.0, 1.0.1, 2.0.0, 3.0.0 and draft, each read
        /// through a separate getter.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_angularSpeed_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:angularSpeed-1.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_angularSpeed_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:angularSpeed-1.0.1", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_angularSpeed_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:angularSpeed-2.0.0", resourceCulture);
            }
        }

        internal static string autodesk_spec_aec_hvac_angularSpeed_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:angularSpeed-3.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The final accessor reads the angularSpeed draft key and, like every getter above,
        /// returns the lookup result directly without storing it.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_angularSpeed_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:angularSpeed-draft", resourceCulture);
            }
        }
    }
}
