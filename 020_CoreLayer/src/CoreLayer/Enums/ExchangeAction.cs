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
        INSERT_FIRST
    }

    public enum GeometryFormat
    {
        Unknown,
        Step,
        Obj,
        Ifc,
        Bimdex,
        LargePrimitive
    }

    internal enum GeometryType
    {
        BRep,
        Mesh,
        CurveSet,
        DesignPoint,
        GeometryContainer,
        CustomGeometry
    }
}
