/*
 * Each read-only static property here returns one string resource by a fixed key: the getter
 * passes that key and resourceCulture to ResourceManager.GetString and hands back the result
 * unchanged. Most keys take the form autodesk.unit.unit:<unit>-<version>, where the version is
 * 1.0.0, 1.0.1, 2.0.0 or draft. The property name is the key with every dot, colon and dash turned
 * into an underscore. The properties share only the manager and the culture field, keep no state
 * of their own, and can be read in any order.
 */
namespace Autodesk.DataExchange.Resources.Properties;

internal partial class SchemasResource {
    
    /// <summary>
    /// Key autodesk.unit.unit:ratioTo12-1.0.0. It is looked up again on every get, and
    /// resourceCulture is read at that moment, so a later change to that field changes what the
    /// next get returns. With the standard ResourceManager, a key absent from the resources gives
    /// null rather than an exception.
    /// </summary>
    internal static string autodesk_unit_unit_ratioTo12_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:ratioTo12-1.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// Same unit as the property above, but the key ends in -1.0.1. Each version is its own
    /// resource entry, so a version can be edited without affecting the others.
    /// </summary>
    internal static string autodesk_unit_unit_ratioTo12_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:ratioTo12-1.0.1", resourceCulture);
        }
    }

    /// <summary>
    /// Key autodesk.unit.unit:ratioTo12-2.0.0. The version in the name maps back to the key by
    /// turning underscores into dots: _2_0_0 becomes -2.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_ratioTo12_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:ratioTo12-2.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// Here the version suffix is the word draft rather than a number, so the key is
    /// autodesk.unit.unit:ratioTo12-draft. It follows the same lookup path as the numbered
    /// versions.
    /// </summary>
    internal static string autodesk_unit_unit_ratioTo12_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:ratioTo12-draft", resourceCulture);
        }
    }

    /// <summary>
    /// The key is autodesk.unit:unit.relative-1.0.0, with the colon after the second segment rather
    /// than the third. The property name still reads autodesk_unit_unit_, so the key cannot be
    /// rebuilt from the name alone. Copy it from the getter when adding a version.
    /// </summary>
    internal static string autodesk_unit_unit_relative_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit:unit.relative-1.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// Keeps the colon placement of the relative key above: autodesk.unit:unit.relative-2.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_relative_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit:unit.relative-2.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// The draft entry for relative, with the same autodesk.unit:unit. prefix as its two numbered
    /// siblings.
    /// </summary>
    internal static string autodesk_unit_unit_relative_draft {
        get {
            return ResourceManager.GetString("autodesk.unit:unit.relative-draft", resourceCulture);
        }
    }

    /// <summary>
    /// The revolutionsPerMinute accessors cover 1.0.0, 2.0.0 and draft; there is no 1.0.1 property
    /// for this unit. The key is autodesk.unit.unit:revolutionsPerMinute-1.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_revolutionsPerMinute_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:revolutionsPerMinute-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_revolutionsPerMinute_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:revolutionsPerMinute-2.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// The draft key for revolutionsPerMinute. The unit segment keeps its camel case exactly, and
    /// resource keys are matched as written by the default ResourceManager, which does not ignore
    /// case.
    /// </summary>
    internal static string autodesk_unit_unit_revolutionsPerMinute_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:revolutionsPerMinute-draft", resourceCulture);
        }
    }

    /// <summary>
    /// revolutionsPerSecond follows the same three-version set as revolutionsPerMinute: 1.0.0,
    /// 2.0.0 and draft.
    /// </summary>
    internal static string autodesk_unit_unit_revolutionsPerSecond_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:revolutionsPerSecond-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_revolutionsPerSecond_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:revolutionsPerSecond-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_revolutionsPerSecond_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:revolutionsPerSecond-draft", resourceCulture);
        }
    }

    /// <summary>
    /// The digits in the name are carried literally into the key:
    /// riseDividedBy1000Millimeters_1_0_0 reads
    /// autodesk.unit.unit:riseDividedBy1000Millimeters-1.0.0. This unit has all four versions.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy1000Millimeters_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy1000Millimeters-1.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// Only the version segment differs from the previous key (-1.0.1). The unit text between the
    /// colon and the dash is identical across all four riseDividedBy1000Millimeters accessors.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy1000Millimeters_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy1000Millimeters-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy1000Millimeters_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy1000Millimeters-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy1000Millimeters_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy1000Millimeters-draft", resourceCulture);
        }
    }

    /// <summary>
    /// The riseDividedBy10Feet family also has 1.0.0, 1.0.1, 2.0.0 and draft. For _1_0_0 the key is
    /// autodesk.unit.unit:riseDividedBy10Feet-1.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy10Feet_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy10Feet-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy10Feet_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy10Feet-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy10Feet_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy10Feet-2.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// The draft entry for riseDividedBy10Feet. It closes that unit's group of four getters.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy10Feet_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy10Feet-draft", resourceCulture);
        }
    }

    /// <summary>
    /// riseDividedBy120Inches and riseDividedBy12Inches differ by one digit. A key edited to the
    /// wrong count still names a real entry, so the mistake would return the other unit's text
    /// without any error.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy120Inches_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy120Inches-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy120Inches_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy120Inches-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy120Inches_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy120Inches-2.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// The draft key for riseDividedBy120Inches, with the 120 kept exactly as in the numbered
    /// versions.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy120Inches_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy120Inches-draft", resourceCulture);
        }
    }

    /// <summary>
    /// Key autodesk.unit.unit:riseDividedBy12Inches-1.0.0. The 12 here must not be confused with
    /// the 120 of the group just above.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy12Inches_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy12Inches-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy12Inches_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy12Inches-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy12Inches_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy12Inches-2.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// The draft key for riseDividedBy12Inches, which completes that unit's four versions.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy12Inches_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy12Inches-draft", resourceCulture);
        }
    }

    /// <summary>
    /// riseDividedBy1Foot uses the singular Foot in both the name and the key. Its four versions
    /// run 1.0.0, 1.0.1, 2.0.0 and draft.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy1Foot_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy1Foot-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy1Foot_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy1Foot-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_riseDividedBy1Foot_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy1Foot-2.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// The draft key for riseDividedBy1Foot, which ends the rise-divided-by groups in this class.
    /// </summary>
    internal static string autodesk_unit_unit_riseDividedBy1Foot_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:riseDividedBy1Foot-draft", resourceCulture);
        }
    }

    /// <summary>
    /// The seconds accessors cover 1.0.0, 2.0.0 and draft. For _1_0_0 the key is
    /// autodesk.unit.unit:seconds-1.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_seconds_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:seconds-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_seconds_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:seconds-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_seconds_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:seconds-draft", resourceCulture);
        }
    }

    /// <summary>
    /// shaku has only two accessors, for 1.0.0 and 2.0.0. The key read here is
    /// autodesk.unit.unit:shaku-1.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_shaku_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:shaku-1.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// The second and last shaku accessor, with key autodesk.unit.unit:shaku-2.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_shaku_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:shaku-2.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// siemens has three accessors: 1.0.0, 2.0.0 and draft.
    /// </summary>
    internal static string autodesk_unit_unit_siemens_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:siemens-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_siemens_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:siemens-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_siemens_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:siemens-draft", resourceCulture);
        }
    }

    /// <summary>
    /// slugs follows the same three-version set. The key for this one is
    /// autodesk.unit.unit:slugs-1.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_slugs_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:slugs-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_slugs_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:slugs-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_slugs_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:slugs-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareCentimeters has four versions, including 1.0.1, like the other area units that follow.
    /// </summary>
    internal static string autodesk_unit_unit_squareCentimeters_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareCentimeters-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareCentimeters_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareCentimeters-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareCentimeters_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareCentimeters-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareCentimeters_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareCentimeters-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareCentimetersPerMeter shares the prefix squareCentimeters, but the key continues with
    /// PerMeter before the dash. Each therefore resolves to a different entry.
    /// </summary>
    internal static string autodesk_unit_unit_squareCentimetersPerMeter_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareCentimetersPerMeter-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareCentimetersPerMeter_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareCentimetersPerMeter-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareCentimetersPerMeter_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareCentimetersPerMeter-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareCentimetersPerMeter_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareCentimetersPerMeter-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareFeet has four versions, and its keys read
    /// autodesk.unit.unit:squareFeet-&lt;version&gt;. The longer squareFeetPer... keys below are
    /// separate entries despite the shared start.
    /// </summary>
    internal static string autodesk_unit_unit_squareFeet_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeet-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeet_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeet-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeet_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeet-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeet_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeet-draft", resourceCulture);
        }
    }

    /// <summary>
    /// The longest unit segment in this class. For _1_0_0 the key is
    /// autodesk.unit.unit:squareFeetPer1000BritishThermalUnitsPerHour-1.0.0, with the 1000 kept as
    /// digits.
    /// </summary>
    internal static string autodesk_unit_unit_squareFeetPer1000BritishThermalUnitsPerHour_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPer1000BritishThermalUnitsPerHour-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPer1000BritishThermalUnitsPerHour_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPer1000BritishThermalUnitsPerHour-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPer1000BritishThermalUnitsPerHour_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPer1000BritishThermalUnitsPerHour-2.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// The draft key for the squareFeetPer1000BritishThermalUnitsPerHour group, which also has
    /// 1.0.0, 1.0.1 and 2.0.0 above.
    /// </summary>
    internal static string autodesk_unit_unit_squareFeetPer1000BritishThermalUnitsPerHour_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPer1000BritishThermalUnitsPerHour-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareFeetPerFoot has four versions, from autodesk.unit.unit:squareFeetPerFoot-1.0.0 through
    /// -draft.
    /// </summary>
    internal static string autodesk_unit_unit_squareFeetPerFoot_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerFoot-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerFoot_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerFoot-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerFoot_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerFoot-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerFoot_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerFoot-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareFeetPerKip and squareFeetPerKipFoot differ only by the trailing Foot. The key here
    /// ends at Kip before the dash.
    /// </summary>
    internal static string autodesk_unit_unit_squareFeetPerKip_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerKip-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerKip_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerKip-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerKip_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerKip-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerKip_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerKip-draft", resourceCulture);
        }
    }

    /// <summary>
    /// Key autodesk.unit.unit:squareFeetPerKipFoot-1.0.0. Dropping Foot from this string would read
    /// the squareFeetPerKip entry instead.
    /// </summary>
    internal static string autodesk_unit_unit_squareFeetPerKipFoot_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerKipFoot-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerKipFoot_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerKipFoot-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerKipFoot_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerKipFoot-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerKipFoot_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerKipFoot-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareFeetPerSecond has no 1.0.1 accessor. Its versions are 1.0.0, 2.0.0 and draft.
    /// </summary>
    internal static string autodesk_unit_unit_squareFeetPerSecond_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerSecond-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerSecond_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerSecond-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerSecond_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerSecond-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareFeetPerTonOfRefrigeration has four versions. The key for this one is
    /// autodesk.unit.unit:squareFeetPerTonOfRefrigeration-1.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_squareFeetPerTonOfRefrigeration_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerTonOfRefrigeration-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerTonOfRefrigeration_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerTonOfRefrigeration-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerTonOfRefrigeration_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerTonOfRefrigeration-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareFeetPerTonOfRefrigeration_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareFeetPerTonOfRefrigeration-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareHectometers has four versions, including 1.0.1.
    /// </summary>
    internal static string autodesk_unit_unit_squareHectometers_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareHectometers-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareHectometers_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareHectometers-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareHectometers_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareHectometers-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareHectometers_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareHectometers-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareInches has four versions. The key for this one is
    /// autodesk.unit.unit:squareInches-1.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_squareInches_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareInches-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareInches_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareInches-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareInches_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareInches-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareInches_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareInches-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareInchesPerFoot extends the squareInches key with PerFoot. It has four versions of its
    /// own.
    /// </summary>
    internal static string autodesk_unit_unit_squareInchesPerFoot_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareInchesPerFoot-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareInchesPerFoot_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareInchesPerFoot-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareInchesPerFoot_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareInchesPerFoot-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareInchesPerFoot_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareInchesPerFoot-draft", resourceCulture);
        }
    }

    /// <summary>
    /// The unit segment uses the singular squareMeter followed by KelvinsPerWatt, so this key does
    /// not start with squareMeters as the next group does.
    /// </summary>
    internal static string autodesk_unit_unit_squareMeterKelvinsPerWatt_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMeterKelvinsPerWatt-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMeterKelvinsPerWatt_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMeterKelvinsPerWatt-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMeterKelvinsPerWatt_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMeterKelvinsPerWatt-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMeterKelvinsPerWatt_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMeterKelvinsPerWatt-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareMeters has four versions. For _2_0_0 the key is autodesk.unit.unit:squareMeters-2.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_squareMeters_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMeters-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMeters_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMeters-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMeters_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMeters-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMeters_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMeters-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareMetersPerKilonewton, and squareMetersPerKilonewtonMeter just below, share a prefix.
    /// Only the trailing Meter before the dash tells the two keys apart.
    /// </summary>
    internal static string autodesk_unit_unit_squareMetersPerKilonewton_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilonewton-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerKilonewton_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilonewton-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerKilonewton_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilonewton-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerKilonewton_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilonewton-draft", resourceCulture);
        }
    }

    /// <summary>
    /// Key autodesk.unit.unit:squareMetersPerKilonewtonMeter-1.0.0. This group has four versions.
    /// </summary>
    internal static string autodesk_unit_unit_squareMetersPerKilonewtonMeter_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilonewtonMeter-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerKilonewtonMeter_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilonewtonMeter-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerKilonewtonMeter_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilonewtonMeter-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerKilonewtonMeter_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilonewtonMeter-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareMetersPerKilowatt has four versions, running from -1.0.0 to -draft.
    /// </summary>
    internal static string autodesk_unit_unit_squareMetersPerKilowatt_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilowatt-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerKilowatt_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilowatt-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerKilowatt_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilowatt-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerKilowatt_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerKilowatt-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareMetersPerMeter has four versions, including 1.0.1.
    /// </summary>
    internal static string autodesk_unit_unit_squareMetersPerMeter_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerMeter-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerMeter_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerMeter-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerMeter_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerMeter-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerMeter_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerMeter-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareMetersPerSecond lists only 1.0.0, 2.0.0 and draft, matching squareFeetPerSecond
    /// earlier in this class.
    /// </summary>
    internal static string autodesk_unit_unit_squareMetersPerSecond_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerSecond-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerSecond_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerSecond-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMetersPerSecond_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMetersPerSecond-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareMillimeters has four versions. The key for this one is
    /// autodesk.unit.unit:squareMillimeters-1.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_squareMillimeters_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMillimeters-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMillimeters_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMillimeters-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMillimeters_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMillimeters-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMillimeters_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMillimeters-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareMillimetersPerMeter has four versions, distinct from the plain squareMillimeters keys
    /// just above.
    /// </summary>
    internal static string autodesk_unit_unit_squareMillimetersPerMeter_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMillimetersPerMeter-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMillimetersPerMeter_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMillimetersPerMeter-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMillimetersPerMeter_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMillimetersPerMeter-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMillimetersPerMeter_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMillimetersPerMeter-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareMils has three versions: 1.0.0, 2.0.0 and draft.
    /// </summary>
    internal static string autodesk_unit_unit_squareMils_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMils-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMils_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMils-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareMils_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareMils-draft", resourceCulture);
        }
    }

    /// <summary>
    /// squareYards has four versions. For _1_0_1 the key is autodesk.unit.unit:squareYards-1.0.1.
    /// </summary>
    internal static string autodesk_unit_unit_squareYards_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareYards-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareYards_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareYards-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareYards_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareYards-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_squareYards_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:squareYards-draft", resourceCulture);
        }
    }

    /// <summary>
    /// standardGravity has four versions, with keys of the form
    /// autodesk.unit.unit:standardGravity-&lt;version&gt;.
    /// </summary>
    internal static string autodesk_unit_unit_standardGravity_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:standardGravity-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_standardGravity_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:standardGravity-1.0.1", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_standardGravity_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:standardGravity-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_standardGravity_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:standardGravity-draft", resourceCulture);
        }
    }

    /// <summary>
    /// steradians has three versions: 1.0.0, 2.0.0 and draft.
    /// </summary>
    internal static string autodesk_unit_unit_steradians_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:steradians-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_steradians_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:steradians-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_steradians_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:steradians-draft", resourceCulture);
        }
    }

    /// <summary>
    /// teslas follows the same three-version set as steradians.
    /// </summary>
    internal static string autodesk_unit_unit_teslas_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:teslas-1.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_teslas_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:teslas-2.0.0", resourceCulture);
        }
    }

    internal static string autodesk_unit_unit_teslas_draft {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:teslas-draft", resourceCulture);
        }
    }

    /// <summary>
    /// The therms accessors here cover 1.0.0, 1.0.1 and 2.0.0. The key for this one is
    /// autodesk.unit.unit:therms-1.0.0.
    /// </summary>
    internal static string autodesk_unit_unit_therms_1_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:therms-1.0.0", resourceCulture);
        }
    }

    /// <summary>
    /// Key autodesk.unit.unit:therms-1.0.1, a separate entry from the 1.0.0 text above.
    /// </summary>
    internal static string autodesk_unit_unit_therms_1_0_1 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:therms-1.0.1", resourceCulture);
        }
    }

    /// <summary>
    /// Key autodesk.unit.unit:therms-2.0.0. Like every getter here, it returns whatever GetString
    /// yields for resourceCulture at the time of the call.
    /// </summary>
    internal static string autodesk_unit_unit_therms_2_0_0 {
        get {
            return ResourceManager.GetString("autodesk.unit.unit:therms-2.0.0", resourceCulture);
        }
    }
}
