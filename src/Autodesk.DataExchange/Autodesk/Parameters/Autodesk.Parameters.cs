/*
 * Maps each parameter spec to its identifier string, which is held in a System.ComponentModel
 * Description attribute on the enum member, so code holding a Spec value can recover the exact
 * identifier by reading that attribute. Members without an initializer are numbered in declaration
 * order, so each one's numeric value depends on its position. The members at the end are aliases.
 * Each alias has an explicit value equal to an earlier member and repeats that member's identifier
 * string, so an alias and its target compare equal and carry the same identifier.
 */
using System.ComponentModel;

namespace Autodesk.Parameters
{
    /// <summary>
    /// Numbering starts at zero (AirFlow is 0, AirFlowDensity 1, Angle 2). Inserting, removing or
    /// reordering a member above the aliases therefore shifts the value of every member after it.
    /// That matters wherever these numbers are stored or compared rather than the names.
    /// </summary>
    public enum Spec
    {
        /// <summary>
        /// The identifiers from here down to WeightPerUnitLength follow the form
        /// autodesk.spec.aec:, then the member name with a lowercase first letter, then a version
        /// suffix. The suffix differs between members (AirFlow ends in 1.0.0, Angle in 2.0.0), so
        /// each string has to be copied exactly rather than assembled from the name.
        /// </summary>
        [Description("autodesk.spec.aec:airFlow-1.0.0")]
        AirFlow,

        [Description("autodesk.spec.aec:airFlowDensity-1.0.0")]
        AirFlowDensity,

        [Description("autodesk.spec.aec:angle-2.0.0")]
        Angle,

        [Description("autodesk.spec.aec:apparentPower-1.0.0")]
        ApparentPower,

        [Description("autodesk.spec.aec:area-2.0.0")]
        Area,

        [Description("autodesk.spec.aec:areaDividedByCoolingLoad-1.0.0")]
        AreaDividedByCoolingLoad,

        [Description("autodesk.spec.aec:areaDividedByHeatingLoad-1.0.0")]
        AreaDividedByHeatingLoad,

        [Description("autodesk.spec.aec:areaForce-1.0.0")]
        AreaForce,

        [Description("autodesk.spec.aec:areaForceScale-1.0.0")]
        AreaForceScale,

        [Description("autodesk.spec.aec:areaSpringCoefficient-1.0.0")]
        AreaSpringCoefficient,

        [Description("autodesk.spec.aec:barDiameter-1.0.0")]
        BarDiameter,

        [Description("autodesk.spec.aec:cableTraySize-1.0.0")]
        CableTraySize,

        [Description("autodesk.spec.aec:colorTemperature-1.0.0")]
        ColorTemperature,

        [Description("autodesk.spec.aec:conduitSize-1.0.0")]
        ConduitSize,

        [Description("autodesk.spec.aec:coolingLoad-1.0.0")]
        CoolingLoad,

        [Description("autodesk.spec.aec:coolingLoadDividedByArea-1.0.0")]
        CoolingLoadDividedByArea,

        [Description("autodesk.spec.aec:costPerArea-2.0.0")]
        CostPerArea,

        [Description("autodesk.spec.aec:current-1.0.0")]
        Current,

        [Description("autodesk.spec.aec:decimalSheetLength-2.0.0")]
        DecimalSheetLength,

        [Description("autodesk.spec.aec:demandFactor-1.0.0")]
        DemandFactor,

        [Description("autodesk.spec.aec:density-1.0.0")]
        Density,

        [Description("autodesk.spec.aec:distance-2.0.0")]
        Distance,

        [Description("autodesk.spec.aec:doorEgress-1.0.0")]
        DoorEgress,

        [Description("autodesk.spec.aec:ductInsulationThickness-1.0.0")]
        DuctInsulationThickness,

        [Description("autodesk.spec.aec:ductLiningThickness-1.0.0")]
        DuctLiningThickness,

        [Description("autodesk.spec.aec:ductSize-1.0.0")]
        DuctSize,

        [Description("autodesk.spec.aec:dynamicViscosity-1.0.0")]
        DynamicViscosity,

        [Description("autodesk.spec.aec:efficacy-1.0.0")]
        Efficacy,

        [Description("autodesk.spec.aec:electricalPotential-1.0.0")]
        ElectricalPotential,

        [Description("autodesk.spec.aec:electricalResistivity-1.0.0")]
        ElectricalResistivity,

        [Description("autodesk.spec.aec:factor-1.0.0")]
        Factor,

        [Description("autodesk.spec.aec:fillPattern-1.0.0")]
        FillPattern,

        [Description("autodesk.spec.aec:fixtureUnits-1.0.0")]
        FixtureUnits,

        [Description("autodesk.spec.aec:flow-1.0.0")]
        Flow,

        [Description("autodesk.spec.aec:force-1.0.0")]
        Force,

        [Description("autodesk.spec.aec:friction-1.0.0")]
        Friction,

        [Description("autodesk.spec.aec:heatGain-1.0.0")]
        HeatGain,

        [Description("autodesk.spec.aec:heatTransferCoefficient-1.0.0")]
        HeatTransferCoefficient,

        [Description("autodesk.spec.aec:heatingLoad-1.0.0")]
        HeatingLoad,

        [Description("autodesk.spec.aec:heatingLoadDividedByArea-1.0.0")]
        HeatingLoadDividedByArea,

        [Description("autodesk.spec.aec:illuminance-1.0.0")]
        Illuminance,

        [Description("autodesk.spec.aec:initialColor-1.0.0")]
        InitialColor,

        [Description("autodesk.spec.aec:initialIntensity-1.0.0")]
        InitialIntensity,

        [Description("autodesk.spec.aec:length-2.0.0")]
        Length,

        [Description("autodesk.spec.aec:lightLossFactor-1.0.0")]
        LightLossFactor,

        [Description("autodesk.spec.aec:lineSpringCoefficient-1.0.0")]
        LineSpringCoefficient,

        [Description("autodesk.spec.aec:linearForce-1.0.0")]
        LinearForce,

        [Description("autodesk.spec.aec:linearForceScale-1.0.0")]
        LinearForceScale,

        [Description("autodesk.spec.aec:linearMoment-1.0.0")]
        LinearMoment,

        [Description("autodesk.spec.aec:loadClassification-1.0.0")]
        LoadClassification,

        [Description("autodesk.spec.aec:luminousFlux-1.0.0")]
        LuminousFlux,

        [Description("autodesk.spec.aec:luminousIntensity-1.0.0")]
        LuminousIntensity,

        [Description("autodesk.spec.aec:mass-1.0.0")]
        Mass,

        [Description("autodesk.spec.aec:massDensity-2.0.0")]
        MassDensity,

        [Description("autodesk.spec.aec:massPerUnitArea-1.0.0")]
        MassPerUnitArea,

        [Description("autodesk.spec.aec:material-1.0.0")]
        Material,

        [Description("autodesk.spec.aec:moment-1.0.0")]
        Moment,

        [Description("autodesk.spec.aec:momentOfInertia-1.0.0")]
        MomentOfInertia,

        [Description("autodesk.spec.aec:multilineText-2.0.0")]
        MultilineText,

        /// <summary>
        /// PARAMETER_TYPE_NUMBER at the end is defined as equal to Number, so its value follows
        /// Number if members above are added or moved. Its identifier string is a separate copy,
        /// though, and must be kept identical to this one by hand.
        /// </summary>
        [Description("autodesk.spec.aec:number-2.0.0")]
        Number,

        [Description("autodesk.spec.aec:numberOfPoles-2.0.0")]
        NumberOfPoles,

        [Description("autodesk.spec.aec:permeability-1.0.0")]
        Permeability,

        [Description("autodesk.spec.aec:pipeDimension-1.0.0")]
        PipeDimension,

        [Description("autodesk.spec.aec:pipeInsulationThickness-1.0.0")]
        PipeInsulationThickness,

        [Description("autodesk.spec.aec:pipeSize-1.0.0")]
        PipeSize,

        [Description("autodesk.spec.aec:pointSpringCoefficient-1.0.0")]
        PointSpringCoefficient,

        [Description("autodesk.spec.aec:power-1.0.0")]
        Power,

        [Description("autodesk.spec.aec:powerDensity-1.0.0")]
        PowerDensity,

        [Description("autodesk.spec.aec:pressure-1.0.0")]
        Pressure,

        [Description("autodesk.spec.aec:reinforcementAreaPerUnitLength-1.0.0")]
        ReinforcementAreaPerUnitLength,

        [Description("autodesk.spec.aec:reinforcementCover-1.0.0")]
        ReinforcementCover,

        [Description("autodesk.spec.aec:reinforcementLength-1.0.0")]
        ReinforcementLength,

        [Description("autodesk.spec.aec:reinforcementSpacing-1.0.0")]
        ReinforcementSpacing,

        [Description("autodesk.spec.aec:reinforcementVolume-1.0.0")]
        ReinforcementVolume,

        [Description("autodesk.spec.aec:renderAppearance-1.0.0")]
        RenderAppearance,

        [Description("autodesk.spec.aec:renderAppearanceProperties-1.0.0")]
        RenderAppearanceProperties,

        [Description("autodesk.spec.aec:rotationAngle-2.0.0")]
        RotationAngle,

        [Description("autodesk.spec.aec:rotationalLineSpringCoefficient-1.0.0")]
        RotationalLineSpringCoefficient,

        [Description("autodesk.spec.aec:rotationalPointSpringCoefficient-1.0.0")]
        RotationalPointSpringCoefficient,

        [Description("autodesk.spec.aec:roughness-1.0.0")]
        Roughness,

        [Description("autodesk.spec.aec:sectionArea-1.0.0")]
        SectionArea,

        [Description("autodesk.spec.aec:sectionDimension-1.0.0")]
        SectionDimension,

        [Description("autodesk.spec.aec:sectionModulus-1.0.0")]
        SectionModulus,

        [Description("autodesk.spec.aec:sectionProperty-1.0.0")]
        SectionProperty,

        [Description("autodesk.spec.aec:sheetLength-2.0.0")]
        SheetLength,

        [Description("autodesk.spec.aec:siteAngle-2.0.0")]
        SiteAngle,

        [Description("autodesk.spec.aec:slope-2.0.0")]
        Slope,

        [Description("autodesk.spec.aec:spacingRuleJustify-1.0.0")]
        SpacingRuleJustify,

        [Description("autodesk.spec.aec:spacingRuleLayout-1.0.0")]
        SpacingRuleLayout,

        [Description("autodesk.spec.aec:specificHeat-1.0.0")]
        SpecificHeat,

        [Description("autodesk.spec.aec:specificHeatOfVaporization-1.0.0")]
        SpecificHeatOfVaporization,

        [Description("autodesk.spec.aec:speed-2.0.0")]
        Speed,

        [Description("autodesk.spec.aec:stress-1.0.0")]
        Stress,

        [Description("autodesk.spec.aec:surfaceAreaPerUnitLength-1.0.0")]
        SurfaceAreaPerUnitLength,

        [Description("autodesk.spec.aec:temperature-1.0.0")]
        Temperature,

        [Description("autodesk.spec.aec:thermalConductivity-1.0.0")]
        ThermalConductivity,

        [Description("autodesk.spec.aec:thermalExpansionCoefficient-1.0.0")]
        ThermalExpansionCoefficient,

        [Description("autodesk.spec.aec:thermalMass-1.0.0")]
        ThermalMass,

        [Description("autodesk.spec.aec:thermalResistance-1.0.0")]
        ThermalResistance,

        [Description("autodesk.spec.aec:time-2.0.0")]
        Time,

        [Description("autodesk.spec.aec:unitWeight-1.0.0")]
        UnitWeight,

        [Description("autodesk.spec.aec:velocity-1.0.0")]
        Velocity,

        [Description("autodesk.spec.aec:volume-2.0.0")]
        Volume,

        [Description("autodesk.spec.aec:warpingConstant-1.0.0")]
        WarpingConstant,

        [Description("autodesk.spec.aec:wattage-1.0.0")]
        Wattage,

        [Description("autodesk.spec.aec:weightPerUnitLength-1.0.0")]
        WeightPerUnitLength,

        /// <summary>
        /// String, Boolean and Integer64 use the prefix autodesk.spec:spec. instead of the aec form
        /// above. Their strings are repeated verbatim on the aliases below, so a change here must
        /// be made on each matching alias too. Otherwise the same value would carry two different
        /// identifiers depending on which name is used.
        /// </summary>
        [Description("autodesk.spec:spec.string-2.0.0")]
        String,

        [Description("autodesk.spec:spec.bool-1.0.0")]
        Boolean,

        [Description("autodesk.spec:spec.int64-2.0.0")]
        Integer64,

        // Other names the SDK's variants use for the specs above.
        [Description("autodesk.spec:spec.string-2.0.0")]
        Text = String,
        /// <summary>
        /// Text and PARAMETER_TYPE_TEXT hold the same value as String, so Spec.Text == Spec.String
        /// is true. A switch also cannot list two of these names as separate case labels, because
        /// C# rejects duplicate case values.
        /// </summary>
        [Description("autodesk.spec:spec.string-2.0.0")]
        PARAMETER_TYPE_TEXT = String,
        /// <summary>
        /// When several names share a value, .NET does not specify which name ToString or
        /// Enum.GetName returns. A YesNo value may therefore print as Boolean or
        /// PARAMETER_TYPE_YES_NO. Putting the same Description on each name means a lookup of the
        /// attribute through whichever name is produced still finds the same identifier.
        /// </summary>
        [Description("autodesk.spec:spec.bool-1.0.0")]
        YesNo = Boolean,
        [Description("autodesk.spec:spec.bool-1.0.0")]
        PARAMETER_TYPE_YES_NO = Boolean,
        /// <summary>
        /// Enum.Parse given Int64, Integerr, PARAMETER_TYPE_INTEGER or Integer64 yields the same
        /// value, so these spellings are interchangeable as input and indistinguishable once
        /// parsed.
        /// </summary>
        [Description("autodesk.spec:spec.int64-2.0.0")]
        Int64 = Integer64,
        [Description("autodesk.spec:spec.int64-2.0.0")]
        Integerr = Integer64,
        [Description("autodesk.spec:spec.int64-2.0.0")]
        PARAMETER_TYPE_INTEGER = Integer64,
        /// <summary>
        /// This last member has an explicit value. A member added after it without an initializer
        /// would take Number's value plus one, which is NumberOfPoles's value, and the two would
        /// silently become aliases of each other.
        /// </summary>
        [Description("autodesk.spec.aec:number-2.0.0")]
        PARAMETER_TYPE_NUMBER = Number,
    }
}
