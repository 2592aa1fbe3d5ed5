using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.SchemaObjects.Units;

namespace Autodesk.DataExchange.Interface
{
    /// <summary>
    /// LengthUnit and DisplayLengthUnit default from different sources, so they can differ for the
    /// same geometry unless one is set explicitly.
    /// </summary>
    public interface IElementGeometry
    {
        /// <summary>
        /// The unit for angle values to return within the geometry.
        /// Defaults to the role used in the node when getting the geometry
        /// </summary>
        Unit DisplayAngleUnit { get; set; }

        /// <summary>
        /// The unit for display length values to return within the geometry.
        /// Defaults to the a role used in the node when getting the geometry.
        /// </summary>
        Unit DisplayLengthUnit { get; set; }

        string Id { get; }

        /// <summary>
        /// The unit for knot values to return within the geometry.
        /// Defaults to the base unit provided by the ElementDataModel.
        /// </summary>
        Unit LengthUnit { get; set; }

        RenderStyle RenderStyle { get; set; }
    }
}
