/*
 * Names STEP application protocols by number: each member's value is that protocol's number, so
 * (STEPProtocol)214 gives AutomotiveDesign and casting back gives 214.
 */
namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// The values have gaps, so casting a number with no member, such as 204, still yields a value;
    /// Enum.IsDefined tells these apart.
    /// </summary>
    public enum STEPProtocol
    {
        ExplicitDraughting = 201,
        AssociativeDraughting = 202,
        ConfigurationControlledDesign = 203,
        CompositeAndMetallicStructuralAnalysisDesign = 209,
        ElectricConnectionPackagingDesign = 210,
        AutomotiveDesign = 214,
        ShipArrangement = 215,
        ShipMouldedForm = 216,
        ShipStructures = 218,
        DimensionalInspectionInformationExchange = 219,
        FunctionalDataAndSchematicsForProcessPlant = 221,
        CastParts = 223,
        FeatureBasedProcessPlanning = 224,
        BuildingElements = 225,
        PlantSpatialConfiguration = 227,
        TechnicalDataPackaging = 232,
        EngineeringProperties = 235,
        FurnitureCatalogAndInteriorDesign = 236,
        IntegratedCNC = 238,
        ProductLifeCycleSupport = 239,
        MacroProcessPlanning = 240,
        ManagedModelBased3DEngineering = 242
    }
}
