using System;

namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// Project Type to define project at BIM360 or ACC
    /// </summary>
    public enum ProjectType
    {
        /// <summary>
        /// ACC Project
        /// </summary>
        ACC,

        /// <summary>
        /// BIM360 Project
        /// </summary>
        BIM360
    }
}
