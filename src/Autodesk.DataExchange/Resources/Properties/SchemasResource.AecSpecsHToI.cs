/*
 * Exposes read-only static string properties, one per versioned spec key, each returning whatever
 * the class's ResourceManager gives back for its key under the culture held in resourceCulture.
 * Every getter is a single GetString call with its key written as a literal, so the properties
 * share only those two static members and can be read in any order. A property's name is its key
 * with the dots, the colon and the hyphen turned into underscores: the key ending in
 * "hvac:power-2.0.1" is read by the property ending in _hvac_power_2_0_1. No getter keeps a copy
 * of its result, so each read repeats the lookup, and a change to resourceCulture shows up on the
 * next read of any property.
 */
namespace Autodesk.DataExchange.Resources.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class SchemasResource {

        /// <summary>
        /// The four areaDividedByCoolingLoad properties differ only in the version suffix of their
        /// keys. A caller picks a schema version at compile time by picking the property, because
        /// no getter here chooses a version on the caller's behalf.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_areaDividedByCoolingLoad_1_0_0 {
            get {
                // The literal, not the property name, decides which entry is read. It keeps the
                // dots, colon and hyphen that the name had to give up, so a new getter's key must
                // be copied from the resource entry itself rather than rebuilt from a property
                // name.
                return ResourceManager.GetString("autodesk.spec.aec.hvac:areaDividedByCoolingLoad-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the 2.0.0 entry of the same spec with the same call shape. Nothing in this getter
        /// depends on the 1.0.0 getter having been read first, and the two getters pass different
        /// literals, so each returns the entry for its own key.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_areaDividedByCoolingLoad_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:areaDividedByCoolingLoad-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each dot of the key's major.minor.patch version becomes an underscore in the name. For
        /// example, "-3.0.0" at the end of the key turns into _3_0_0 at the end of the property.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_areaDividedByCoolingLoad_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:areaDividedByCoolingLoad-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// A draft key ends in "-draft" instead of a number, so its property ends in _draft. Within
        /// each group that has one, the draft property comes after the numbered versions.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_areaDividedByCoolingLoad_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:areaDividedByCoolingLoad-draft", resourceCulture);
            }
        }

        /// <summary>
        /// areaDividedByHeatingLoad has five properties rather than four, because a 1.0.1 key sits
        /// between 1.0.0 and 2.0.0. Its versions therefore do not line up one for one with the
        /// areaDividedByCoolingLoad group above.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_areaDividedByHeatingLoad_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:areaDividedByHeatingLoad-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// A patch version is a separate key with a separate property. Code that wants the 1.0.1
        /// text must read this getter, because the 1.0.0 getter passes a different literal and so
        /// reads a different entry.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_areaDividedByHeatingLoad_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:areaDividedByHeatingLoad-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The culture argument is the shared static resourceCulture, not a parameter. All versions
        /// of this spec, and every other property here, follow the same culture setting at the
        /// moment they are read.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_areaDividedByHeatingLoad_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:areaDividedByHeatingLoad-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, this one has only a getter. Its value can change only through
        /// the resource data behind ResourceManager or through resourceCulture, not through
        /// assignment by a caller.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_areaDividedByHeatingLoad_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:areaDividedByHeatingLoad-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_areaDividedByHeatingLoad_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:areaDividedByHeatingLoad-draft", resourceCulture);
            }
        }

        /// <summary>
        /// coolingLoad's key has no "DividedBy" part. hvac_coolingLoad_1_0_0 and
        /// hvac_coolingLoadDividedByArea_1_0_0 read unrelated entries, even though the first name
        /// is a prefix of the second apart from its version suffix.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_coolingLoad_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoad-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the 2.0.0 coolingLoad entry. Nothing is derived from the 1.0.0 text: each version
        /// is a whole entry of its own, fetched by its own literal key.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_coolingLoad_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoad-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_coolingLoad_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoad-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The draft getter reads the key ending in "hvac:coolingLoad-draft". That key has no
        /// numbers, so its name has no numeric suffix, only _draft.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_coolingLoad_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoad-draft", resourceCulture);
            }
        }

        /// <summary>
        /// coolingLoadDividedByArea and areaDividedByCoolingLoad name the same two words in
        /// opposite order, and their keys differ the same way. Both are plain string properties, so
        /// the compiler cannot tell a caller that it picked the wrong one.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_coolingLoadDividedByArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoadDividedByArea-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_coolingLoadDividedByArea_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoadDividedByArea-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the 3.0.0 entry, which is the highest numbered version in this group's properties.
        /// A caller that wants it must name it; no getter resolves "latest" to a version.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_coolingLoadDividedByArea_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoadDividedByArea-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_coolingLoadDividedByArea_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoadDividedByArea-draft", resourceCulture);
            }
        }

        /// <summary>
        /// coolingLoadDividedByVolume carries the same four versions as coolingLoadDividedByArea:
        /// 1.0.0, 2.0.0, 3.0.0 and draft. Only the word after DividedBy differs between the two
        /// groups' literals.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_coolingLoadDividedByVolume_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoadDividedByVolume-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_coolingLoadDividedByVolume_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoadDividedByVolume-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_coolingLoadDividedByVolume_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoadDividedByVolume-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_coolingLoadDividedByVolume_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:coolingLoadDividedByVolume-draft", resourceCulture);
            }
        }

        /// <summary>
        /// Each crossSection getter makes its own GetString call on every read. A caller that reads
        /// the same version repeatedly performs one lookup per read rather than reusing an earlier
        /// result.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_crossSection_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:crossSection-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_crossSection_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:crossSection-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_crossSection_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:crossSection-3.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ending in "hvac:crossSection-draft" is passed as is. A change to the draft
        /// entry's text appears through this property without touching any numbered getter.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_crossSection_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:crossSection-draft", resourceCulture);
            }
        }

        /// <summary>
        /// density has the usual four-key shape. Adding a further version means one more getter
        /// with its own literal; for example, a 4.0.0 key would sit behind a name ending in
        /// _density_4_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_density_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:density-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_density_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:density-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_density_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:density-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_density_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:density-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The looked-up string is returned unchanged. The getter does no parsing, trimming or
        /// checking, so whatever text the entry holds for resourceCulture is exactly what the
        /// caller receives.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_diffusivity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:diffusivity-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_diffusivity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:diffusivity-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_diffusivity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:diffusivity-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_diffusivity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:diffusivity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// Only the word Insulation, in place of Lining, separates these keys from the
        /// ductLiningThickness keys below. An edit to either group's literals has to be checked
        /// word by word so that each getter keeps its own spec.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_ductInsulationThickness_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductInsulationThickness-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_ductInsulationThickness_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductInsulationThickness-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_ductInsulationThickness_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductInsulationThickness-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_ductInsulationThickness_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductInsulationThickness-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The ductLiningThickness group repeats the four-version pattern. Its 1.0.0 key ends in
        /// "hvac:ductLiningThickness-1.0.0", mapping to the name ending in
        /// _ductLiningThickness_1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_ductLiningThickness_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductLiningThickness-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_ductLiningThickness_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductLiningThickness-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_ductLiningThickness_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductLiningThickness-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_ductLiningThickness_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductLiningThickness-draft", resourceCulture);
            }
        }

        /// <summary>
        /// ductSize's keys follow the same rules as the two thickness groups above. The spec word
        /// sits between the colon and the hyphen in the key, and between underscores in the name.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_ductSize_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductSize-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_ductSize_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductSize-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_ductSize_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductSize-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_ductSize_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:ductSize-draft", resourceCulture);
            }
        }

        /// <summary>
        /// Only two energyIntensity properties appear here, 1.0.0 and 2.0.0. Unlike most hvac
        /// groups, this one has no 3.0.0 or draft getter among these properties.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_energyIntensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:energyIntensity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the 2.0.0 entry, the last energyIntensity property. Its literal follows the same
        /// colon-then-hyphen layout as every other hvac key.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_energyIntensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:energyIntensity-2.0.0", resourceCulture);
            }
        }

        /// <summary>
        /// factor has the standard four properties. Its short spec word makes the name-to-key
        /// mapping easy to check: _hvac_factor_1_0_0 reads the key ending in "hvac:factor-1.0.0".
        /// </summary>
        internal static string autodesk_spec_aec_hvac_factor_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:factor-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_factor_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:factor-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_factor_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:factor-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_factor_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:factor-draft", resourceCulture);
            }
        }

        /// <summary>
        /// flowPerPower is the reverse of the powerPerFlow group further down. The keys differ only
        /// in word order, so each getter's literal is the sole thing tying a property to its spec.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_flowPerPower_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:flowPerPower-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_flowPerPower_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:flowPerPower-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_flowPerPower_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:flowPerPower-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_flowPerPower_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:flowPerPower-draft", resourceCulture);
            }
        }

        /// <summary>
        /// friction has six properties: three 1.x patch versions (1.0.0, 1.0.1 and 1.0.2) before
        /// 2.0.0, 3.0.0 and draft. Each patch version has its own key and returns its own entry.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_friction_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:friction-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_friction_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:friction-1.0.1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads 1.0.2, the highest friction patch under major version 1. The 1.0.0 and 1.0.1
        /// getters still read their own keys, so all three remain separately reachable.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_friction_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:friction-1.0.2", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_friction_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:friction-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_friction_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:friction-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_friction_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:friction-draft", resourceCulture);
            }
        }

        /// <summary>
        /// heatGain keeps the four-version layout. Every getter in this group passes the shared
        /// resourceCulture, so all of them switch culture together when that field changes.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_heatGain_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatGain-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatGain_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatGain-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatGain_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatGain-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatGain_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatGain-draft", resourceCulture);
            }
        }

        /// <summary>
        /// heatingLoad mirrors coolingLoad's keys with "heating" in place of "cooling". There are
        /// four versions in both groups, so a caller can switch between them without changing the
        /// version suffix.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_heatingLoad_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoad-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatingLoad_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoad-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatingLoad_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoad-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatingLoad_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoad-draft", resourceCulture);
            }
        }

        /// <summary>
        /// heatingLoadDividedByArea is the counterpart of coolingLoadDividedByArea. It also has an
        /// opposite-order twin, areaDividedByHeatingLoad at the top, which has five versions where
        /// this group has four.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_heatingLoadDividedByArea_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoadDividedByArea-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatingLoadDividedByArea_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoadDividedByArea-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatingLoadDividedByArea_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoadDividedByArea-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatingLoadDividedByArea_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoadDividedByArea-draft", resourceCulture);
            }
        }

        /// <summary>
        /// heatingLoadDividedByVolume completes the per-volume pair with
        /// coolingLoadDividedByVolume. Its draft key ends in
        /// "hvac:heatingLoadDividedByVolume-draft".
        /// </summary>
        internal static string autodesk_spec_aec_hvac_heatingLoadDividedByVolume_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoadDividedByVolume-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatingLoadDividedByVolume_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoadDividedByVolume-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatingLoadDividedByVolume_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoadDividedByVolume-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_heatingLoadDividedByVolume_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:heatingLoadDividedByVolume-draft", resourceCulture);
            }
        }

        /// <summary>
        /// massPerTime follows the four-version pattern. The camel-cased spec word is copied into
        /// the name letter for letter, because only punctuation is replaced in the mapping.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_massPerTime_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:massPerTime-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_massPerTime_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:massPerTime-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_massPerTime_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:massPerTime-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_massPerTime_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:massPerTime-draft", resourceCulture);
            }
        }

        /// <summary>
        /// power has five properties because a 2.0.1 key sits between 2.0.0 and 3.0.0. This is
        /// unlike friction, pressure and slope, whose extra keys are 1.x patches.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_power_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:power-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_power_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:power-2.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the 2.0.1 entry. A caller holding the 2.0.0 property gets a different entry, since
        /// the literal alone decides which key is looked up.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_power_2_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:power-2.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_power_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:power-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_power_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:power-draft", resourceCulture);
            }
        }

        /// <summary>
        /// powerDensity's key starts with the same word as power's but is a separate spec. For
        /// example, _hvac_power_1_0_0 and _hvac_powerDensity_1_0_0 read different keys.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_powerDensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:powerDensity-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_powerDensity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:powerDensity-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_powerDensity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:powerDensity-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_powerDensity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:powerDensity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// powerPerFlow reverses flowPerPower's word order. Both groups have 1.0.0, 2.0.0, 3.0.0
        /// and draft, so a version suffix alone cannot tell the two apart.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_powerPerFlow_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:powerPerFlow-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_powerPerFlow_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:powerPerFlow-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_powerPerFlow_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:powerPerFlow-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_powerPerFlow_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:powerPerFlow-draft", resourceCulture);
            }
        }

        /// <summary>
        /// pressure has the same six-key shape as friction: 1.0.0, 1.0.1, 1.0.2, 2.0.0, 3.0.0 and
        /// draft. Each getter is its own lookup with its own literal.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_pressure_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:pressure-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_pressure_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:pressure-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_pressure_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:pressure-1.0.2", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_pressure_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:pressure-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_pressure_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:pressure-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_pressure_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:pressure-draft", resourceCulture);
            }
        }

        /// <summary>
        /// roughness has the standard four properties. The getter passes its literal straight to
        /// GetString with no string building, so the key cannot be altered at run time.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_roughness_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:roughness-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_roughness_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:roughness-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_roughness_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:roughness-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_roughness_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:roughness-draft", resourceCulture);
            }
        }

        /// <summary>
        /// slope also has three 1.x patch keys before 2.0.0, matching friction and pressure. The
        /// version part of its name has exactly the digits of the key, with the dots turned into
        /// underscores.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_slope_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:slope-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_slope_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:slope-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_slope_1_0_2 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:slope-1.0.2", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_slope_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:slope-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_slope_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:slope-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_slope_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:slope-draft", resourceCulture);
            }
        }

        /// <summary>
        /// temperature and temperatureDifference below are separate specs with separate keys. Here
        /// the temperature key's spec word ends at the hyphen, as in "hvac:temperature-1.0.0".
        /// </summary>
        internal static string autodesk_spec_aec_hvac_temperature_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:temperature-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_temperature_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:temperature-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_temperature_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:temperature-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_temperature_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:temperature-draft", resourceCulture);
            }
        }

        /// <summary>
        /// temperatureDifference has four versions, like temperature. A name ending in
        /// _temperatureDifference_2_0_0 maps to the key ending in
        /// "hvac:temperatureDifference-2.0.0".
        /// </summary>
        internal static string autodesk_spec_aec_hvac_temperatureDifference_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:temperatureDifference-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_temperatureDifference_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:temperatureDifference-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_temperatureDifference_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:temperatureDifference-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_temperatureDifference_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:temperatureDifference-draft", resourceCulture);
            }
        }

        /// <summary>
        /// velocity has five properties, with a single 1.0.1 patch between 1.0.0 and 2.0.0. Its
        /// shape matches viscosity below, not friction's three 1.x keys.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_velocity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:velocity-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_velocity_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:velocity-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_velocity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:velocity-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_velocity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:velocity-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_velocity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:velocity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// viscosity, like velocity, adds only 1.0.1 to the usual four keys. It is the last hvac
        /// group before the keys leave the hvac segment.
        /// </summary>
        internal static string autodesk_spec_aec_hvac_viscosity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:viscosity-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_viscosity_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:viscosity-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_viscosity_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:viscosity-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_viscosity_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:viscosity-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_hvac_viscosity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.hvac:viscosity-draft", resourceCulture);
            }
        }

        /// <summary>
        /// From here the keys drop the hvac segment. "aec:illuminance-1.0.0" has its colon straight
        /// after aec, so the name is one segment shorter: _aec_illuminance_1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_illuminance_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:illuminance-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// illuminance has only 1.0.0 and draft properties here. The draft getter reads the key
        /// ending in "aec:illuminance-draft".
        /// </summary>
        internal static string autodesk_spec_aec_illuminance_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:illuminance-draft", resourceCulture);
            }
        }

        /// <summary>
        /// The stationing keys use an infrastructure segment: the colon follows infrastructure, as
        /// in "aec.infrastructure:stationing-1.0.0". From the name alone, that colon cannot be told
        /// apart from a dot, so only the literal settles the key.
        /// </summary>
        internal static string autodesk_spec_aec_infrastructure_stationing_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.infrastructure:stationing-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the 1.0.1 stationing patch, one of five stationing properties. It sits between
        /// 1.0.0 and 2.0.0, like velocity's extra key.
        /// </summary>
        internal static string autodesk_spec_aec_infrastructure_stationing_1_0_1 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.infrastructure:stationing-1.0.1", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_infrastructure_stationing_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.infrastructure:stationing-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_infrastructure_stationing_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.infrastructure:stationing-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_infrastructure_stationing_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.infrastructure:stationing-draft", resourceCulture);
            }
        }

        /// <summary>
        /// stationingInterval shares the infrastructure segment and the word stationing with the
        /// group above. Its keys continue with "Interval" before the hyphen, giving four versions
        /// of a separate spec.
        /// </summary>
        internal static string autodesk_spec_aec_infrastructure_stationingInterval_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.infrastructure:stationingInterval-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_infrastructure_stationingInterval_2_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.infrastructure:stationingInterval-2.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_infrastructure_stationingInterval_3_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.infrastructure:stationingInterval-3.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_infrastructure_stationingInterval_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec.infrastructure:stationingInterval-draft", resourceCulture);
            }
        }

        /// <summary>
        /// initialColor returns to the aec segment with its colon straight after aec, like
        /// illuminance. It has two properties, 1.0.0 and draft.
        /// </summary>
        internal static string autodesk_spec_aec_initialColor_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:initialColor-1.0.0", resourceCulture);
            }
        }
        
        internal static string autodesk_spec_aec_initialColor_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:initialColor-draft", resourceCulture);
            }
        }

        /// <summary>
        /// initialIntensity, like initialColor, has a 1.0.0 key and a draft key under the aec
        /// segment. Its name ends in _aec_initialIntensity_1_0_0.
        /// </summary>
        internal static string autodesk_spec_aec_initialIntensity_1_0_0 {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:initialIntensity-1.0.0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The final draft getter makes the same single ResourceManager call with resourceCulture
        /// as all the others. It adds no fallback of its own, so the caller receives exactly what
        /// that lookup returns.
        /// </summary>
        internal static string autodesk_spec_aec_initialIntensity_draft {
            get {
                return ResourceManager.GetString("autodesk.spec.aec:initialIntensity-draft", resourceCulture);
            }
        }
    }
}
