using System;

namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// Enum to describe the type of modifications required on an element.
    /// </summary>
    [Flags]
    public enum ElementModifications
    {
        /// <summary>
        /// No Change to the element i.e. use the element as is.
        /// </summary>
        NoChange = 1 << 0,
        /// <summary>
        /// Set the modeling objects transformation data to the transforms 
        /// defined on the element instance.
        /// </summary>
        Instance = 1 << 1,
        /// <summary>
        /// Obtain the geometry in the original model i.e. not normalized for buildings
        /// </summary>
        Design = 1 << 2,
        /// <summary>
        /// The element is as created, i.e. <see cref="NoChange"/>.
        /// </summary>
        Created = NoChange,
        /// <summary>
        /// The instance data of the element changed, i.e. <see cref="Instance"/>.
        /// </summary>
        InstanceModified = Instance,
        /// <summary>
        /// The design (geometry) of the element changed, i.e. <see cref="Design"/>.
        /// </summary>
        DesignModified = Design
    }
}
