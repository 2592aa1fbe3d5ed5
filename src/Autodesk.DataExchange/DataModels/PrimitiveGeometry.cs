using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.GeometryPrimitives.Data;

namespace Autodesk.DataExchange.DataModels
{
	using Geometry = Autodesk.GeometryPrimitives.Data.Geometry;

	/// <summary>
	/// This class represents a geometry that is represented by a primitive geometry data type.
	/// </summary>
	/// <seealso cref="ElementGeometry"/>
	public class PrimitiveGeometry : ElementGeometry
	{
		private Geometry geometry;

		/// <summary>
		/// Geometry starts null and is assigned later through the property.
		/// </summary>
		internal PrimitiveGeometry(GeometryAsset geometryAsset) : base(geometryAsset)
		{
			geometry = null;
		}
		
		/// <summary>
		/// The Primitive object used to create the geometry.
		/// </summary>
		public Geometry Geometry
		{
			get { return geometry; }
			set { geometry = value; }
		}
	}
}
