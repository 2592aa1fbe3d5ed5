/*
 * Each property reads one string resource. It calls ResourceManager.GetString with a fixed key and
 * with resourceCulture, and returns that result unchanged. A key is a unit name plus a version
 * suffix, which is 1.0.0, 1.0.1, 2.0.0 or the word draft. Nothing is cached here, so every read
 * repeats the lookup, and a change to resourceCulture between reads changes which localized set is
 * searched. Every key starts with autodesk.unit.unit: except the six primitive keys, which put the
 * colon straight after autodesk.unit. Choosing a property is the only way a caller picks a
 * version; no code here maps one version to another or falls back to an older one.
 */
using System.Runtime.CompilerServices;
using System.Resources;

namespace Autodesk.DataExchange.Resources.Properties
{
    internal partial class SchemasResource
    {
        /// <summary>
        /// The key is the property name with the first two underscores turned into dots, the third
        /// into a colon, and the version underscores into a dash and dots. So
        /// autodesk_unit_unit_ouncesForce_1_0_0 becomes "autodesk.unit.unit:ouncesForce-1.0.0".
        /// ResourceManager lookups are case-sensitive unless IgnoreCase is set, so the camel-case
        /// unit name must match the stored entry exactly.
        /// </summary>
        internal static string autodesk_unit_unit_ouncesForce_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:ouncesForce-1.0.0", resourceCulture);

        /// <summary>
        /// The -2.0.0 key is its own resource entry and is not derived from the 1.0.0 text. Editing
        /// one version's resource leaves the other untouched, and this property returns only what
        /// is stored under the 2.0.0 key.
        /// </summary>
        internal static string autodesk_unit_unit_ouncesForce_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:ouncesForce-2.0.0", resourceCulture);

        /// <summary>
        /// For draft keys, the word draft replaces the numeric version after the dash, giving
        /// "autodesk.unit.unit:ouncesForce-draft". No code here ranks draft above or below the
        /// numbered versions.
        /// </summary>
        internal static string autodesk_unit_unit_ouncesForce_draft => ResourceManager.GetString("autodesk.unit.unit:ouncesForce-draft", resourceCulture);

        /// <summary>
        /// If resourceCulture is null, GetString uses the current UI culture. For any culture it
        /// falls back through parent cultures to the neutral resources, and it returns null when
        /// none of them holds the key, so callers should expect a possible null.
        /// </summary>
        internal static string autodesk_unit_unit_ouncesMass_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:ouncesMass-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_ouncesMass_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:ouncesMass-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_ouncesMass_draft => ResourceManager.GetString("autodesk.unit.unit:ouncesMass-draft", resourceCulture);

        /// <summary>
        /// ouncesMassPerCubicInch has only the 1.0.0 and 2.0.0 keys and no draft property, unlike
        /// ouncesMass above it. Code that picks a property from a version label has to handle that
        /// gap for this unit.
        /// </summary>
        internal static string autodesk_unit_unit_ouncesMassPerCubicInch_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:ouncesMassPerCubicInch-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_ouncesMassPerCubicInch_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:ouncesMassPerCubicInch-2.0.0", resourceCulture);

        /// <summary>
        /// partsPerBillion, like partsPerMillion below, has just two numbered versions and neither
        /// a draft nor a 1.0.1 property.
        /// </summary>
        internal static string autodesk_unit_unit_partsPerBillion_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:partsPerBillion-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_partsPerBillion_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:partsPerBillion-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_partsPerMillion_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:partsPerMillion-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_partsPerMillion_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:partsPerMillion-2.0.0", resourceCulture);

        /// <summary>
        /// pascals is the first unit here with four keys: 1.0.0, 1.0.1, 2.0.0 and draft. Each key
        /// is fetched on its own, so reading pascals_1_0_1 returns the 1.0.1 entry even if the
        /// 1.0.0 entry differs.
        /// </summary>
        internal static string autodesk_unit_unit_pascals_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:pascals-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_pascals_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:pascals-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_pascals_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:pascals-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_pascals_draft => ResourceManager.GetString("autodesk.unit.unit:pascals-draft", resourceCulture);

        /// <summary>
        /// pascalSeconds and pascalsPerMeter share a stem, but the plural s sits in a different
        /// place in each. Copy the key text character for character, because a case-sensitive
        /// lookup of a near-miss spelling returns null instead of the neighbouring entry.
        /// </summary>
        internal static string autodesk_unit_unit_pascalSeconds_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:pascalSeconds-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_pascalSeconds_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:pascalSeconds-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_pascalSeconds_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:pascalSeconds-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_pascalSeconds_draft => ResourceManager.GetString("autodesk.unit.unit:pascalSeconds-draft", resourceCulture);

        internal static string autodesk_unit_unit_pascalsPerMeter_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:pascalsPerMeter-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_pascalsPerMeter_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:pascalsPerMeter-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_pascalsPerMeter_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:pascalsPerMeter-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_pascalsPerMeter_draft => ResourceManager.GetString("autodesk.unit.unit:pascalsPerMeter-draft", resourceCulture);

        /// <summary>
        /// percentage and perMille each carry all four versions. Their keys differ only in the unit
        /// segment, following the same key rule as the pascal entries.
        /// </summary>
        internal static string autodesk_unit_unit_percentage_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:percentage-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_percentage_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:percentage-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_percentage_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:percentage-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_percentage_draft => ResourceManager.GetString("autodesk.unit.unit:percentage-draft", resourceCulture);

        internal static string autodesk_unit_unit_perMille_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:perMille-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_perMille_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:perMille-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_perMille_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:perMille-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_perMille_draft => ResourceManager.GetString("autodesk.unit.unit:perMille-draft", resourceCulture);

        /// <summary>
        /// pi has no 1.0.1 version; its only keys are 1.0.0, 2.0.0 and draft.
        /// </summary>
        internal static string autodesk_unit_unit_pi_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:pi-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_pi_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:pi-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_pi_draft => ResourceManager.GetString("autodesk.unit.unit:pi-draft", resourceCulture);

        internal static string autodesk_unit_unit_poises_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poises-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poises_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poises-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poises_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poises-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poises_draft => ResourceManager.GetString("autodesk.unit.unit:poises-draft", resourceCulture);

        /// <summary>
        /// poundForceFeet uses the singular pound, while poundsForce and the poundsForcePer keys
        /// further down use pounds. The literal key text, not a naming pattern, decides what
        /// GetString looks up.
        /// </summary>
        internal static string autodesk_unit_unit_poundForceFeet_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundForceFeet-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundForceFeet_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundForceFeet-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundForceFeet_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundForceFeet-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundForceFeet_draft => ResourceManager.GetString("autodesk.unit.unit:poundForceFeet-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundForceFeetPerFoot_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundForceFeetPerFoot-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundForceFeetPerFoot_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundForceFeetPerFoot-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundForceFeetPerFoot_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundForceFeetPerFoot-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundForceFeetPerFoot_draft => ResourceManager.GetString("autodesk.unit.unit:poundForceFeetPerFoot-draft", resourceCulture);

        /// <summary>
        /// poundForceSecondsPerSquareFoot, like poundMassDegreesFahrenheit below it, has three keys
        /// (1.0.0, 2.0.0 and draft) and no 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_unit_poundForceSecondsPerSquareFoot_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundForceSecondsPerSquareFoot-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundForceSecondsPerSquareFoot_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundForceSecondsPerSquareFoot-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundForceSecondsPerSquareFoot_draft => ResourceManager.GetString("autodesk.unit.unit:poundForceSecondsPerSquareFoot-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundMassDegreesFahrenheit_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundMassDegreesFahrenheit-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundMassDegreesFahrenheit_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundMassDegreesFahrenheit-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundMassDegreesFahrenheit_draft => ResourceManager.GetString("autodesk.unit.unit:poundMassDegreesFahrenheit-draft", resourceCulture);

        /// <summary>
        /// The five poundsForce keys that start here all carry four versions. The unit segment
        /// grows by suffixes such as PerCubicFoot and PerSquareInch, and each suffix names a
        /// separate resource rather than a variant of poundsForce.
        /// </summary>
        internal static string autodesk_unit_unit_poundsForce_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForce-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForce_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsForce-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsForce_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForce-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForce_draft => ResourceManager.GetString("autodesk.unit.unit:poundsForce-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerCubicFoot_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerCubicFoot-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerCubicFoot_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerCubicFoot-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerCubicFoot_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerCubicFoot-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerCubicFoot_draft => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerCubicFoot-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerFoot_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerFoot-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerFoot_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerFoot-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerFoot_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerFoot-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerFoot_draft => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerFoot-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerSquareFoot_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerSquareFoot-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerSquareFoot_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerSquareFoot-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerSquareFoot_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerSquareFoot-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerSquareFoot_draft => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerSquareFoot-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerSquareInch_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerSquareInch-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerSquareInch_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerSquareInch-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerSquareInch_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerSquareInch-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsForcePerSquareInch_draft => ResourceManager.GetString("autodesk.unit.unit:poundsForcePerSquareInch-draft", resourceCulture);

        /// <summary>
        /// Every poundsMass key in this group carries 1.0.0, 1.0.1, 2.0.0 and draft. The whole unit
        /// segment after the colon must match, so poundsMassPerFoot and poundsMassPerFootHour
        /// resolve to different entries.
        /// </summary>
        internal static string autodesk_unit_unit_poundsMass_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMass-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMass_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsMass-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsMass_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMass-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMass_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMass-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerCubicFoot_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerCubicFoot-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerCubicFoot_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerCubicFoot-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerCubicFoot_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerCubicFoot-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerCubicFoot_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerCubicFoot-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerCubicInch_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerCubicInch-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerCubicInch_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerCubicInch-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerCubicInch_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerCubicInch-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerCubicInch_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerCubicInch-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFoot_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFoot-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFoot_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFoot-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFoot_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFoot-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFoot_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFoot-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFootHour_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFootHour-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFootHour_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFootHour-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFootHour_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFootHour-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFootHour_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFootHour-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFootSecond_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFootSecond-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFootSecond_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFootSecond-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFootSecond_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFootSecond-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerFootSecond_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerFootSecond-draft", resourceCulture);

        /// <summary>
        /// poundsMassPerHour, PerMinute, PerPoundDegreeFahrenheit and PerSecond have only 1.0.0,
        /// 2.0.0 and draft. PerFootHour, PerFootSecond and PerSquareFoot also have a 1.0.1 key.
        /// </summary>
        internal static string autodesk_unit_unit_poundsMassPerHour_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerHour-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerHour_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerHour-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerHour_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerHour-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerMinute_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerMinute-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerMinute_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerMinute-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerMinute_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerMinute-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerPoundDegreeFahrenheit_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerPoundDegreeFahrenheit-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerPoundDegreeFahrenheit_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerPoundDegreeFahrenheit-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerPoundDegreeFahrenheit_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerPoundDegreeFahrenheit-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerSecond_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerSecond-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerSecond_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerSecond-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerSecond_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerSecond-draft", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerSquareFoot_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerSquareFoot-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerSquareFoot_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerSquareFoot-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerSquareFoot_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerSquareFoot-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_poundsMassPerSquareFoot_draft => ResourceManager.GetString("autodesk.unit.unit:poundsMassPerSquareFoot-draft", resourceCulture);

        /// <summary>
        /// Primitive keys use a different shape. The colon follows autodesk.unit, so
        /// autodesk_unit_unit_primitive_1_0_0 reads "autodesk.unit:unit.primitive-1.0.0" rather
        /// than "autodesk.unit.unit:primitive-1.0.0". The property name alone cannot tell the two
        /// shapes apart, so check the string before copying this pattern.
        /// </summary>
        internal static string autodesk_unit_unit_primitive_1_0_0 => ResourceManager.GetString("autodesk.unit:unit.primitive-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_primitive_2_0_0 => ResourceManager.GetString("autodesk.unit:unit.primitive-2.0.0", resourceCulture);

        /// <summary>
        /// For dimensional, the property name's underscores map to dots after the colon:
        /// autodesk_unit_unit_primitive_dimensional_2_0_0 reads
        /// "autodesk.unit:unit.primitive.dimensional-2.0.0".
        /// </summary>
        internal static string autodesk_unit_unit_primitive_dimensional_1_0_0 => ResourceManager.GetString("autodesk.unit:unit.primitive.dimensional-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_primitive_dimensional_2_0_0 => ResourceManager.GetString("autodesk.unit:unit.primitive.dimensional-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_primitive_dimensional_draft => ResourceManager.GetString("autodesk.unit:unit.primitive.dimensional-draft", resourceCulture);

        /// <summary>
        /// The primitive draft property comes after the dimensional ones. Declaration order has no
        /// effect on lookup, since each property passes its own literal key.
        /// </summary>
        internal static string autodesk_unit_unit_primitive_draft => ResourceManager.GetString("autodesk.unit:unit.primitive-draft", resourceCulture);

        internal static string autodesk_unit_unit_radians_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:radians-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_radians_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:radians-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_radians_draft => ResourceManager.GetString("autodesk.unit.unit:radians-draft", resourceCulture);

        /// <summary>
        /// radiansPerSecond has four versions, while radians above it has no 1.0.1 key.
        /// </summary>
        internal static string autodesk_unit_unit_radiansPerSecond_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:radiansPerSecond-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_radiansPerSecond_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:radiansPerSecond-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_radiansPerSecond_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:radiansPerSecond-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_radiansPerSecond_draft => ResourceManager.GetString("autodesk.unit.unit:radiansPerSecond-draft", resourceCulture);

        /// <summary>
        /// rankine and rankineInterval each carry all four versions under separate keys. Reading
        /// one never returns the other's text, even though one name begins with the other.
        /// </summary>
        internal static string autodesk_unit_unit_rankine_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankine-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_rankine_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:rankine-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_rankine_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankine-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_rankine_draft => ResourceManager.GetString("autodesk.unit.unit:rankine-draft", resourceCulture);

        internal static string autodesk_unit_unit_rankineInterval_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankineInterval-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_rankineInterval_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:rankineInterval-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_rankineInterval_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankineInterval-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_rankineInterval_draft => ResourceManager.GetString("autodesk.unit.unit:rankineInterval-draft", resourceCulture);

        /// <summary>
        /// rankinePerHour, rankinePerMinute and rankinePerSecond have only 1.0.0 and 2.0.0, with no
        /// draft or 1.0.1 entry.
        /// </summary>
        internal static string autodesk_unit_unit_rankinePerHour_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankinePerHour-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_rankinePerHour_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankinePerHour-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_rankinePerMinute_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankinePerMinute-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_rankinePerMinute_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankinePerMinute-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_rankinePerSecond_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankinePerSecond-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_rankinePerSecond_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:rankinePerSecond-2.0.0", resourceCulture);

        /// <summary>
        /// GetString matches whole key names, so "autodesk.unit.unit:ratioTo1-1.0.0" never returns
        /// the ratioTo10 entry, even though ratioTo1 is a prefix of ratioTo10. ratioTo1 also has no
        /// 1.0.1 key.
        /// </summary>
        internal static string autodesk_unit_unit_ratioTo1_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:ratioTo1-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_ratioTo1_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:ratioTo1-2.0.0", resourceCulture);

        internal static string autodesk_unit_unit_ratioTo1_draft => ResourceManager.GetString("autodesk.unit.unit:ratioTo1-draft", resourceCulture);

        /// <summary>
        /// ratioTo10 has a 1.0.1 key that ratioTo1 lacks, so version sets must be checked per unit
        /// rather than assumed from a neighbour.
        /// </summary>
        internal static string autodesk_unit_unit_ratioTo10_1_0_0 => ResourceManager.GetString("autodesk.unit.unit:ratioTo10-1.0.0", resourceCulture);

        internal static string autodesk_unit_unit_ratioTo10_1_0_1 => ResourceManager.GetString("autodesk.unit.unit:ratioTo10-1.0.1", resourceCulture);

        internal static string autodesk_unit_unit_ratioTo10_2_0_0 => ResourceManager.GetString("autodesk.unit.unit:ratioTo10-2.0.0", resourceCulture);

        /// <summary>
        /// The last draft key follows the same rule: "autodesk.unit.unit:ratioTo10-draft", read
        /// again through ResourceManager on every access.
        /// </summary>
        internal static string autodesk_unit_unit_ratioTo10_draft => ResourceManager.GetString("autodesk.unit.unit:ratioTo10-draft", resourceCulture);
    }
}
