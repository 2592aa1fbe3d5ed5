using System;

namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// Enum to define the order of exchange action like create, update, refresh 
    /// </summary>
    public enum ExecutionOrder
    {
        /// <summary>
        /// Enum to represent to remove the exchange from list.
        /// </summary>
        REMOVE_FIRST,

        /// <summary>
        /// Enum to represent to insert at first the exchange from list.
        /// </summary>
        INSERT_FIRST,

        /// <summary>
        /// Start a fulfillment with the deferred execution order.
        /// </summary>
        Deferred,

        /// <summary>
        /// Start a fulfillment with the at-once execution order.
        /// </summary>
        AtOnce,

        /// <summary>
        /// Process downloaded data in the order it was received.
        /// </summary>
        Sequential,

        /// <summary>
        /// Process the removals in downloaded data first.
        /// </summary>
        ClearFirst,

        /// <summary>
        /// Process downloaded data from the children up to their parents.
        /// </summary>
        ChildrenToParent,

        /// <summary>
        /// Start a fulfillment only to serialize the exchange data.
        /// </summary>
        SerializeOnly
    }

    /// <summary>
    /// Each alias below has the same numeric value as its target, so parsing or comparing either
    /// name gives the same member. ToString on such a value may return either name.
    /// </summary>
    public enum GeometryFormat
    {
        Unknown,
        Step,
        Obj,
        Ifc,
        Bimdex,
        LargePrimitive,
        OBJWithMTL,
        Invalid,
        BinaryFormat,
        CustomFormat,
        Brep,
        Triton,
        DesignBrep,
        Json,
        // Other names the SDK's variants use for the formats above.
        STP = Step,
        OBJ = Obj,
        IFC = Ifc,
        ForgeBimDex = Bimdex
    }

    /// <summary>
    /// Aliases share their target's value, e.g. MESHOBJECT, PolygonMesh and TritonMesh all equal
    /// Mesh. A switch cannot list an alias and its target as separate cases.
    /// </summary>
    internal enum GeometryType
    {
        BRep,
        Mesh,
        CurveSet,
        DesignPoint,
        GeometryContainer,
        CustomGeometry,
        SubDMesh,
        Box,
        Cone,
        Cylinder,
        Sphere,
        Torus,
        SurfaceRep,
        HLRCurveRep,
        /// <summary>
        /// Unknown is declared last and is not zero, so default(GeometryType) is BRep.
        /// </summary>
        Unknown,
        // Other names the SDK's variants use for the types above.
        Brep = BRep,
        BREP = BRep,
        MESHOBJECT = Mesh,
        PolygonMesh = Mesh,
        TritonMesh = Mesh,
        Curveset = CurveSet,
        Point = DesignPoint,
        Point3dList = DesignPoint,
        Primitive = GeometryContainer,
        Custom = CustomGeometry,
        Other = CustomGeometry
    }
}
