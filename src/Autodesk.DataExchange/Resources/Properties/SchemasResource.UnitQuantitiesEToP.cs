/*
 * Exposes entries of a string resource table as read-only static properties, keyed
 * "autodesk.unit.quantity:<quantity>-<version>", for quantities from electric resistance through
 * power per area. Each getter passes its fixed key, with the class's resourceCulture, to
 * ResourceManager.GetString and returns the result as is. Nothing is cached in these properties,
 * so every read does a fresh lookup that reflects whatever resourceCulture holds at that moment.
 * No call order is needed. The shared ResourceManager and resourceCulture members are the only
 * state these getters touch.
 */
namespace Autodesk.DataExchange.Resources.Properties {
    internal partial class SchemasResource {

        /// <summary>
        /// Property names follow the key with '.', ':' and '-' each replaced by '_'. For example,
        /// "autodesk.unit.quantity:electricResistance-draft" becomes
        /// autodesk_unit_quantity_electricResistance_draft. Only the string literal decides what is
        /// looked up, so a name and key that drift apart still compile.
        /// </summary>
        internal static string autodesk_unit_quantity_electricResistance_draft {
            get {
                // If resourceCulture is null, GetString uses the current thread's UI culture. A
                // key missing from that culture falls back through the parent cultures to the
                // neutral resources. The call returns null when no level holds the key.
                return ResourceManager.GetString("autodesk.unit.quantity:electricResistance-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Electric resistivity has four keys in this file: 1.0.0, 1.0.1, 2.0.0 and draft. Each is
        /// a separate entry, and no getter maps one version onto another.
        /// </summary>
        internal static string autodesk_unit_quantity_electricResistivity_1_0_0 {
            get {
                // The version suffix is part of the exact key, so "-1.0.0" and "-1.0.1" are
                // unrelated entries. An absent key gives null, not the nearest version.
                return ResourceManager.GetString("autodesk.unit.quantity:electricResistivity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The resistivity 1.0.1 key differs from the 1.0.0 key only in its last digit. A slip in
        /// the literal would silently read the wrong entry rather than fail.
        /// </summary>
        internal static string autodesk_unit_quantity_electricResistivity_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:electricResistivity-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The 2.0.0 key is looked up independently of the 1.x keys above it. Reading this property
        /// never touches the resistivity 1.0.0 or 1.0.1 entries.
        /// </summary>
        internal static string autodesk_unit_quantity_electricResistivity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:electricResistivity-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Draft keys carry the word draft where the others carry a three-part number. The dashes
        /// and dots still become underscores in the name, so this key maps to the _draft suffix.
        /// </summary>
        internal static string autodesk_unit_quantity_electricResistivity_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:electricResistivity-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Energy has six keys here: 1.0.0 through 1.0.3, 2.0.0 and draft. Each resolves to its own
        /// resource entry.
        /// </summary>
        internal static string autodesk_unit_quantity_energy_1_0_0 {
            get {
                // GetString throws MissingManifestResourceException if no usable resource set is
                // found for the culture chain and there is no neutral one. It throws
                // InvalidOperationException if the entry exists but is not a string.
                return ResourceManager.GetString("autodesk.unit.quantity:energy-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// A second read of this property repeats the lookup rather than reusing an earlier result.
        /// If resourceCulture changes between reads, the two reads can return different strings.
        /// </summary>
        internal static string autodesk_unit_quantity_energy_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:energy-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: the key "autodesk.unit.quantity:energy-1.0.2" has its dots, colon and
        /// dash replaced. That yields autodesk_unit_quantity_energy_1_0_2, the name of this
        /// property.
        /// </summary>
        internal static string autodesk_unit_quantity_energy_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:energy-1.0.2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Energy 1.0.3 is the highest 1.x energy key in this file. It is looked up on its own,
        /// like the rest, with no comparison against other versions.
        /// </summary>
        internal static string autodesk_unit_quantity_energy_1_0_3 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:energy-1.0.3", resourceCulture);
            }
        }

        /// <summary>
        /// The energy 2.0.0 key sits beside the 1.x keys rather than replacing them. Callers that
        /// still read the older properties keep getting those entries.
        /// </summary>
        internal static string autodesk_unit_quantity_energy_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:energy-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The energy draft entry is fetched with the same culture fallback as the numbered
        /// versions. It returns null if no culture, neutral included, defines the key.
        /// </summary>
        internal static string autodesk_unit_quantity_energy_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:energy-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Energy per area has keys for 1.0.0, 2.0.0 and draft in this file. The camelCase quantity
        /// name "energyPerArea" is kept unchanged in both key and property name.
        /// </summary>
        internal static string autodesk_unit_quantity_energyPerArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:energyPerArea-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Energy per area and energy are distinct quantities with distinct keys. For example,
        /// "energyPerArea-2.0.0" and "energy-2.0.0" never resolve to the same entry.
        /// </summary>
        internal static string autodesk_unit_quantity_energyPerArea_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:energyPerArea-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// This key follows the same pattern as the other energyPerArea keys. Only the text after
        /// the final dash, here draft, selects the entry.
        /// </summary>
        internal static string autodesk_unit_quantity_energyPerArea_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:energyPerArea-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Flow has six keys in this file: 1.0.0 through 1.0.3, 2.0.0 and draft. The number of
        /// versions differs per quantity, so properties cannot be assumed to exist for every
        /// version of every quantity.
        /// </summary>
        internal static string autodesk_unit_quantity_flow_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flow-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this property has no side effect on the class apart from whatever the resource
        /// manager does internally. It can be called from any point without preparing other members
        /// first.
        /// </summary>
        internal static string autodesk_unit_quantity_flow_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flow-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "autodesk.unit.quantity:flow-1.0.2" becomes
        /// autodesk_unit_quantity_flow_1_0_2. Each '.', the ':' and the '-' become '_'.
        /// </summary>
        internal static string autodesk_unit_quantity_flow_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flow-1.0.2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Flow 1.0.3 is the highest 1.x flow key here. A caller wanting a specific schema revision
        /// must pick the matching property, since nothing resolves "latest" automatically.
        /// </summary>
        internal static string autodesk_unit_quantity_flow_1_0_3 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flow-1.0.3", resourceCulture);
            }
        }

        /// <summary>
        /// As with every getter in this class, the culture passed is resourceCulture. A
        /// culture-specific resource for this key would take precedence over the neutral one.
        /// </summary>
        internal static string autodesk_unit_quantity_flow_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flow-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The flow draft key is resolved exactly like the numbered flow keys. The difference lies
        /// only in the literal suffix.
        /// </summary>
        internal static string autodesk_unit_quantity_flow_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flow-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Flow per area has five keys here: 1.0.0, 1.0.1, 1.0.2, 2.0.0 and draft. Its key prefix
        /// shares "flow" with the flow keys, but the full names differ, so the lookups never
        /// overlap.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerArea-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal must match the resource entry exactly. Unless IgnoreCase is set on the
        /// manager, "flowperarea" in lower case would miss the entry and yield null.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerArea_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerArea-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Flow per area 1.0.2 is the last 1.x key for this quantity in this file. It is read
        /// independently of 1.0.0 and 1.0.1.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerArea_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerArea-1.0.2", resourceCulture);
            }
        }

        /// <summary>
        /// Returns whatever string the resources hold for flowPerArea 2.0.0. The value is handed
        /// back without parsing or validation.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerArea_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerArea-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Same null-on-absence rule as the other getters: no culture level defining this draft key
        /// means the property reads as null.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerArea_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerArea-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Flow per power has keys for 1.0.0, 1.0.1, 1.0.2, 2.0.0 and draft. The property names
        /// keep the mixed case of "flowPerPower" from the key.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerPower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerPower-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each access re-enters ResourceManager.GetString with this literal key. Storing the
        /// returned string is up to the caller.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerPower_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerPower-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "flowPerPower-1.0.2" under the "autodesk.unit.quantity:" prefix becomes
        /// the suffix flowPerPower_1_0_2 on this property's name.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerPower_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerPower-1.0.2", resourceCulture);
            }
        }

        /// <summary>
        /// The 2.0.0 key for flow per power is independent of the 1.x keys. Removing one from the
        /// resources affects only its own property.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerPower_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerPower-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Draft flow per power resolves through resourceCulture like every other getter here. It
        /// returns null when no resource set contains the key.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerPower_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerPower-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Flow per volume has five keys in this file: 1.0.0, 1.0.1, 1.0.2, 2.0.0 and draft. Each
        /// is fetched by its own getter.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerVolume_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerVolume-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Strings are immutable, so a value returned here cannot be altered by later reads. A
        /// different resourceCulture affects only subsequent calls.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerVolume_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerVolume-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Flow per volume 1.0.2 differs from 1.0.1 only in the last digit of the literal. The two
        /// must stay distinct for each to reach its own entry.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerVolume_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerVolume-1.0.2", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the flowPerVolume 2.0.0 entry as stored. Any parsing of the text is left to
        /// whoever reads this property.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerVolume_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerVolume-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft key uses the same lookup path; only the suffix after the final dash changes.
        /// </summary>
        internal static string autodesk_unit_quantity_flowPerVolume_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:flowPerVolume-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Force has keys for 1.0.0, 1.0.1, 1.0.2, 2.0.0 and draft in this file. Force density and
        /// force per length follow with separate keys of their own.
        /// </summary>
        internal static string autodesk_unit_quantity_force_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:force-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The culture fallback applies per key. A localized set might define force 1.0.1 and not
        /// force 1.0.0, in which case the two properties resolve at different culture levels.
        /// </summary>
        internal static string autodesk_unit_quantity_force_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:force-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "autodesk.unit.quantity:force-1.0.2" becomes
        /// autodesk_unit_quantity_force_1_0_2.
        /// </summary>
        internal static string autodesk_unit_quantity_force_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:force-1.0.2", resourceCulture);
            }
        }

        /// <summary>
        /// Force 2.0.0 is looked up by exact key. It does not consult the 1.x force entries.
        /// </summary>
        internal static string autodesk_unit_quantity_force_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:force-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The force draft key returns null if absent everywhere in the culture chain, like the
        /// numbered keys.
        /// </summary>
        internal static string autodesk_unit_quantity_force_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:force-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Force density has four keys here: 1.0.0, 1.0.1, 2.0.0 and draft. Its key prefix
        /// "forceDensity" is distinct from "force", so no force getter reaches these entries.
        /// </summary>
        internal static string autodesk_unit_quantity_forceDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:forceDensity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each read performs a fresh GetString call with this literal. A string in the wrong
        /// format or missing for 1.0.1 does not affect the 1.0.0 or 2.0.0 properties.
        /// </summary>
        internal static string autodesk_unit_quantity_forceDensity_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:forceDensity-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the forceDensity 2.0.0 entry unchanged from the resources.
        /// </summary>
        internal static string autodesk_unit_quantity_forceDensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:forceDensity-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft force density key resolves like the others. Its value, null included, is
        /// passed straight back.
        /// </summary>
        internal static string autodesk_unit_quantity_forceDensity_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:forceDensity-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Force per length has keys for 1.0.0, 1.0.1, 2.0.0 and draft in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_forcePerLength_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:forcePerLength-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "forcePerLength-1.0.1" after the prefix becomes forcePerLength_1_0_1 in
        /// the property name.
        /// </summary>
        internal static string autodesk_unit_quantity_forcePerLength_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:forcePerLength-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Force per length 2.0.0 is a separate entry from the 1.x keys. A caller must choose it
        /// explicitly.
        /// </summary>
        internal static string autodesk_unit_quantity_forcePerLength_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:forcePerLength-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft force per length key is fetched through the same resourceCulture-based lookup
        /// as every getter in the class.
        /// </summary>
        internal static string autodesk_unit_quantity_forcePerLength_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:forcePerLength-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Frequency has four keys here: 1.0.0, 1.0.1, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_frequency_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:frequency-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property does not verify that the returned string is non-null. Callers that need a
        /// value must handle null when the key is missing from all cultures.
        /// </summary>
        internal static string autodesk_unit_quantity_frequency_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:frequency-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the frequency 2.0.0 resource string as stored, with no transformation.
        /// </summary>
        internal static string autodesk_unit_quantity_frequency_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:frequency-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft frequency key differs from the numbered ones only in its suffix.
        /// </summary>
        internal static string autodesk_unit_quantity_frequency_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:frequency-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Friction has keys for 1.0.0, 1.0.1, 1.0.2, 2.0.0 and draft in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_friction_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:friction-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The friction 1.0.1 lookup goes through resourceCulture at the moment of the read.
        /// Setting that culture afterwards does not change a string already returned.
        /// </summary>
        internal static string autodesk_unit_quantity_friction_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:friction-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "autodesk.unit.quantity:friction-1.0.2" maps to
        /// autodesk_unit_quantity_friction_1_0_2.
        /// </summary>
        internal static string autodesk_unit_quantity_friction_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:friction-1.0.2", resourceCulture);
            }
        }

        /// <summary>
        /// Friction 2.0.0 resolves on its own key, independent of the 1.x friction keys.
        /// </summary>
        internal static string autodesk_unit_quantity_friction_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:friction-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft friction key returns null when no culture in the chain defines it.
        /// </summary>
        internal static string autodesk_unit_quantity_friction_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:friction-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Heat capacity has four keys here: 1.0.0, 1.0.1, 2.0.0 and draft. Heat capacity per area,
        /// with its own keys, follows.
        /// </summary>
        internal static string autodesk_unit_quantity_heatCapacity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatCapacity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Heat capacity 1.0.1 is read by exact key, so the entry must be named with this precise
        /// casing and punctuation.
        /// </summary>
        internal static string autodesk_unit_quantity_heatCapacity_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatCapacity-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the heatCapacity 2.0.0 entry as the resources store it.
        /// </summary>
        internal static string autodesk_unit_quantity_heatCapacity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatCapacity-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft heat capacity key follows the same lookup path as the numbered versions.
        /// </summary>
        internal static string autodesk_unit_quantity_heatCapacity_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatCapacity-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Heat capacity per area has keys for 1.0.0, 2.0.0 and draft in this file, with no 1.0.1.
        /// So a heatCapacityPerArea_1_0_1 property does not exist in the shown members.
        /// </summary>
        internal static string autodesk_unit_quantity_heatCapacityPerArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatCapacityPerArea-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The 2.0.0 key for heat capacity per area is separate from the heat capacity keys despite
        /// the shared prefix.
        /// </summary>
        internal static string autodesk_unit_quantity_heatCapacityPerArea_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatCapacityPerArea-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft heat capacity per area key resolves through the same culture fallback.
        /// </summary>
        internal static string autodesk_unit_quantity_heatCapacityPerArea_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatCapacityPerArea-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Heat transfer coefficient has keys for 1.0.0, 1.0.1, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_heatTransferCoefficient_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatTransferCoefficient-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "heatTransferCoefficient-1.0.1" becomes heatTransferCoefficient_1_0_1 at
        /// the end of the property name.
        /// </summary>
        internal static string autodesk_unit_quantity_heatTransferCoefficient_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatTransferCoefficient-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the heatTransferCoefficient 2.0.0 string as stored. Any exception from
        /// GetString, such as a non-string entry, propagates to the caller.
        /// </summary>
        internal static string autodesk_unit_quantity_heatTransferCoefficient_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatTransferCoefficient-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft heat transfer coefficient key is fetched identically to the numbered keys.
        /// </summary>
        internal static string autodesk_unit_quantity_heatTransferCoefficient_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:heatTransferCoefficient-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Illuminance has four keys in this file: 1.0.0, 1.0.1, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_illuminance_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:illuminance-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The illuminance 1.0.1 entry is resolved fresh on each read; nothing here stores it.
        /// </summary>
        internal static string autodesk_unit_quantity_illuminance_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:illuminance-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Illuminance 2.0.0 is independent of the 1.x illuminance keys.
        /// </summary>
        internal static string autodesk_unit_quantity_illuminance_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:illuminance-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft illuminance key yields null if absent in every culture, including the neutral
        /// one.
        /// </summary>
        internal static string autodesk_unit_quantity_illuminance_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:illuminance-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Inverse force has keys for 1.0.0, 2.0.0 and draft here. Like heat capacity per area, it
        /// has no 1.0.1 property in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_inverseForce_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:inverseForce-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the inverseForce 2.0.0 entry unchanged.
        /// </summary>
        internal static string autodesk_unit_quantity_inverseForce_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:inverseForce-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft inverse force key uses the same resourceCulture-based lookup.
        /// </summary>
        internal static string autodesk_unit_quantity_inverseForce_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:inverseForce-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Length has the most keys of any quantity in this file, eight in all: 1.0.0 through
        /// 1.0.5, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_length_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:length-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each length version is its own entry; reading 1.0.1 never consults 1.0.0.
        /// </summary>
        internal static string autodesk_unit_quantity_length_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:length-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "autodesk.unit.quantity:length-1.0.2" becomes
        /// autodesk_unit_quantity_length_1_0_2.
        /// </summary>
        internal static string autodesk_unit_quantity_length_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:length-1.0.2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Length 1.0.3 follows the same exact-key rule. A typo in the literal would read a
        /// different or absent entry without any compile-time error.
        /// </summary>
        internal static string autodesk_unit_quantity_length_1_0_3 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:length-1.0.3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The length 1.0.4 key resolves through resourceCulture like the rest.
        /// </summary>
        internal static string autodesk_unit_quantity_length_1_0_4 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:length-1.0.4", resourceCulture);
            }
        }
        
        /// <summary>
        /// Length 1.0.5 is the highest 1.x length key in this file. Nothing selects it
        /// automatically over the earlier ones.
        /// </summary>
        internal static string autodesk_unit_quantity_length_1_0_5 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:length-1.0.5", resourceCulture);
            }
        }

        /// <summary>
        /// Length 2.0.0 is looked up independently of all six 1.x length keys.
        /// </summary>
        internal static string autodesk_unit_quantity_length_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:length-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft length key returns null when no culture level holds it.
        /// </summary>
        internal static string autodesk_unit_quantity_length_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:length-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Length per force has keys for 1.0.0, 2.0.0 and draft in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_lengthPerForce_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lengthPerForce-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the lengthPerForce 2.0.0 entry as stored.
        /// </summary>
        internal static string autodesk_unit_quantity_lengthPerForce_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lengthPerForce-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft length per force key follows the same lookup as its numbered siblings.
        /// </summary>
        internal static string autodesk_unit_quantity_lengthPerForce_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lengthPerForce-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Length per torque has four keys here: 1.0.0, 1.0.1, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_lengthPerTorque_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lengthPerTorque-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "lengthPerTorque-1.0.1" becomes lengthPerTorque_1_0_1 in the property
        /// name.
        /// </summary>
        internal static string autodesk_unit_quantity_lengthPerTorque_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lengthPerTorque-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Length per torque 2.0.0 is a distinct entry from the 1.x keys.
        /// </summary>
        internal static string autodesk_unit_quantity_lengthPerTorque_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lengthPerTorque-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft length per torque key resolves with the same culture fallback.
        /// </summary>
        internal static string autodesk_unit_quantity_lengthPerTorque_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lengthPerTorque-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lighting efficacy has keys for 1.0.0, 1.0.1, 2.0.0 and draft in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_lightingEfficacy_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lightingEfficacy-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lighting efficacy 1.0.1 lookup happens on every read, against resourceCulture as it
        /// stands then.
        /// </summary>
        internal static string autodesk_unit_quantity_lightingEfficacy_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lightingEfficacy-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the lightingEfficacy 2.0.0 string unchanged.
        /// </summary>
        internal static string autodesk_unit_quantity_lightingEfficacy_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lightingEfficacy-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft lighting efficacy key returns null when absent everywhere.
        /// </summary>
        internal static string autodesk_unit_quantity_lightingEfficacy_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:lightingEfficacy-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Luminance has five keys here: 1.0.0, 1.0.1, 1.0.2, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_luminance_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminance-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Luminance 1.0.1 is read by its own exact key, independent of 1.0.0.
        /// </summary>
        internal static string autodesk_unit_quantity_luminance_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminance-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "autodesk.unit.quantity:luminance-1.0.2" becomes
        /// autodesk_unit_quantity_luminance_1_0_2.
        /// </summary>
        internal static string autodesk_unit_quantity_luminance_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminance-1.0.2", resourceCulture);
            }
        }

        /// <summary>
        /// Luminance 2.0.0 is a separate entry; the 1.x luminance keys stay available beside it.
        /// </summary>
        internal static string autodesk_unit_quantity_luminance_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminance-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft luminance key follows the same lookup path.
        /// </summary>
        internal static string autodesk_unit_quantity_luminance_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminance-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Luminous flux has keys for 1.0.0, 1.0.1, 2.0.0 and draft in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_luminousFlux_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminousFlux-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading luminous flux 1.0.1 does not depend on any earlier property read.
        /// </summary>
        internal static string autodesk_unit_quantity_luminousFlux_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminousFlux-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the luminousFlux 2.0.0 entry as stored.
        /// </summary>
        internal static string autodesk_unit_quantity_luminousFlux_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminousFlux-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft luminous flux key yields null when no resource set defines it.
        /// </summary>
        internal static string autodesk_unit_quantity_luminousFlux_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminousFlux-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Luminous intensity has keys for 1.0.0, 2.0.0 and draft here, with no 1.0.1.
        /// </summary>
        internal static string autodesk_unit_quantity_luminousIntensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminousIntensity-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Luminous intensity 2.0.0 resolves on its own exact key.
        /// </summary>
        internal static string autodesk_unit_quantity_luminousIntensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminousIntensity-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft luminous intensity key uses the same resourceCulture lookup.
        /// </summary>
        internal static string autodesk_unit_quantity_luminousIntensity_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:luminousIntensity-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Magnetic field strength has keys for 1.0.0, 2.0.0 and draft in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_magneticFieldStrength_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:magneticFieldStrength-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the magneticFieldStrength 2.0.0 string unchanged.
        /// </summary>
        internal static string autodesk_unit_quantity_magneticFieldStrength_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:magneticFieldStrength-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft magnetic field strength key returns null if no culture defines it.
        /// </summary>
        internal static string autodesk_unit_quantity_magneticFieldStrength_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:magneticFieldStrength-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Magnetic flux has keys for 1.0.0, 2.0.0 and draft. Magnetic flux density, next, shares
        /// the "magneticFlux" prefix but has distinct keys.
        /// </summary>
        internal static string autodesk_unit_quantity_magneticFlux_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:magneticFlux-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Magnetic flux 2.0.0 is looked up by exact key, so it never returns a magneticFluxDensity
        /// entry.
        /// </summary>
        internal static string autodesk_unit_quantity_magneticFlux_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:magneticFlux-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft magnetic flux key follows the same fallback as the numbered ones.
        /// </summary>
        internal static string autodesk_unit_quantity_magneticFlux_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:magneticFlux-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Magnetic flux density has keys for 1.0.0, 2.0.0 and draft in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_magneticFluxDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:magneticFluxDensity-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the magneticFluxDensity 2.0.0 entry as stored.
        /// </summary>
        internal static string autodesk_unit_quantity_magneticFluxDensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:magneticFluxDensity-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft magnetic flux density key yields null when absent.
        /// </summary>
        internal static string autodesk_unit_quantity_magneticFluxDensity_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:magneticFluxDensity-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass has six keys here: 1.0.0 through 1.0.3, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_mass_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:mass-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass 1.0.1 is read fresh on each access. Nothing in this class holds the previous
        /// result.
        /// </summary>
        internal static string autodesk_unit_quantity_mass_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:mass-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "autodesk.unit.quantity:mass-1.0.2" becomes
        /// autodesk_unit_quantity_mass_1_0_2.
        /// </summary>
        internal static string autodesk_unit_quantity_mass_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:mass-1.0.2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass 1.0.3 is the highest 1.x mass key in this file, resolved like the rest.
        /// </summary>
        internal static string autodesk_unit_quantity_mass_1_0_3 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:mass-1.0.3", resourceCulture);
            }
        }

        /// <summary>
        /// Mass 2.0.0 is independent of the four 1.x mass keys.
        /// </summary>
        internal static string autodesk_unit_quantity_mass_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:mass-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft mass key returns null when no culture level holds it.
        /// </summary>
        internal static string autodesk_unit_quantity_mass_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:mass-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass by temperature interval has keys for 1.0.0, 2.0.0 and draft here.
        /// </summary>
        internal static string autodesk_unit_quantity_massByTemperatureInterval_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massByTemperatureInterval-1.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the massByTemperatureInterval 2.0.0 entry unchanged.
        /// </summary>
        internal static string autodesk_unit_quantity_massByTemperatureInterval_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massByTemperatureInterval-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft mass by temperature interval key follows the same lookup path.
        /// </summary>
        internal static string autodesk_unit_quantity_massByTemperatureInterval_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massByTemperatureInterval-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass per area has four keys in this file: 1.0.0, 1.0.1, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerArea-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass per area 1.0.1 is a distinct entry from 1.0.0. Both stay reachable through their
        /// own properties.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerArea_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerArea-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Mass per area 2.0.0 resolves by exact key.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerArea_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerArea-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft mass per area key returns null if absent in every culture.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerArea_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerArea-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass per length has keys for 1.0.0, 1.0.1, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerLength_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerLength-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "massPerLength-1.0.1" becomes massPerLength_1_0_1 in the property name.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerLength_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerLength-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the massPerLength 2.0.0 string as stored.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerLength_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerLength-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft mass per length key uses the same culture fallback.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerLength_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerLength-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass per time has four keys here: 1.0.0, 1.0.1, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerTime_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerTime-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mass per time 1.0.1 is looked up against resourceCulture at read time.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerTime_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerTime-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Mass per time 2.0.0 is independent of the 1.x keys.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerTime_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerTime-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft mass per time key yields null when no resource set defines it.
        /// </summary>
        internal static string autodesk_unit_quantity_massPerTime_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:massPerTime-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Number has keys for 1.0.0, 1.0.1, 2.0.0 and draft in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_number_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:number-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Number 1.0.1 is fetched by its exact key, separate from 1.0.0.
        /// </summary>
        internal static string autodesk_unit_quantity_number_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:number-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the number 2.0.0 entry unchanged.
        /// </summary>
        internal static string autodesk_unit_quantity_number_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:number-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft number key follows the same lookup as the numbered keys.
        /// </summary>
        internal static string autodesk_unit_quantity_number_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:number-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Permeability has four keys here: 1.0.0, 1.0.1, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_quantity_permeability_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:permeability-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Permeability 1.0.1 is resolved on each read; the caller decides whether to keep the
        /// result.
        /// </summary>
        internal static string autodesk_unit_quantity_permeability_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:permeability-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Permeability 2.0.0 is a separate entry from the 1.x keys.
        /// </summary>
        internal static string autodesk_unit_quantity_permeability_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:permeability-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft permeability key returns null when absent everywhere.
        /// </summary>
        internal static string autodesk_unit_quantity_permeability_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:permeability-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Power has six keys in this file: 1.0.0 through 1.0.3, 2.0.0 and draft. The power density
        /// and power per area keys follow.
        /// </summary>
        internal static string autodesk_unit_quantity_power_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:power-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Power 1.0.1 is read by exact key. The "power" prefix alone never matches powerDensity or
        /// powerPerArea entries.
        /// </summary>
        internal static string autodesk_unit_quantity_power_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:power-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "autodesk.unit.quantity:power-1.0.2" becomes
        /// autodesk_unit_quantity_power_1_0_2.
        /// </summary>
        internal static string autodesk_unit_quantity_power_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:power-1.0.2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Power 1.0.3 is the highest 1.x power key here, fetched like the others.
        /// </summary>
        internal static string autodesk_unit_quantity_power_1_0_3 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:power-1.0.3", resourceCulture);
            }
        }

        /// <summary>
        /// Power 2.0.0 resolves independently of the 1.x power keys.
        /// </summary>
        internal static string autodesk_unit_quantity_power_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:power-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft power key yields null when no culture level holds it.
        /// </summary>
        internal static string autodesk_unit_quantity_power_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:power-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Power density has keys for 1.0.0, 1.0.1, 2.0.0 and draft in this file.
        /// </summary>
        internal static string autodesk_unit_quantity_powerDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:powerDensity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Power density 1.0.1 follows the exact-key rule, so the literal must match the entry's
        /// name character for character.
        /// </summary>
        internal static string autodesk_unit_quantity_powerDensity_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:powerDensity-1.0.1", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the powerDensity 2.0.0 entry as stored.
        /// </summary>
        internal static string autodesk_unit_quantity_powerDensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:powerDensity-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// The draft power density key uses the same resourceCulture lookup.
        /// </summary>
        internal static string autodesk_unit_quantity_powerDensity_draft {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:powerDensity-draft", resourceCulture);
            }
        }
        
        /// <summary>
        /// Power per area has keys for 1.0.0 and 1.0.1 in this file. Each is resolved through
        /// GetString with resourceCulture, like every getter in this class.
        /// </summary>
        internal static string autodesk_unit_quantity_powerPerArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:powerPerArea-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked mapping: "autodesk.unit.quantity:powerPerArea-1.0.1" becomes
        /// autodesk_unit_quantity_powerPerArea_1_0_1. Like the others, this property returns null
        /// if the key is absent from all cultures.
        /// </summary>
        internal static string autodesk_unit_quantity_powerPerArea_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.unit.quantity:powerPerArea-1.0.1", resourceCulture);
            }
        }
    }
}
