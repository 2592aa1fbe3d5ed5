using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.GeometryUtilities.MeshAPI;
using Status = Autodesk.DataExchange.SchemaObjects.Assets.Status;

namespace Autodesk.DataExchange.DataModels
{
	/// <summary>
	/// This class respresents a geometry that is a mesh.
	/// </summary>
	/// <seealso cref="ElementGeometry"/>
	public class MeshGeometry : ElementGeometry
	{
		/// <summary>
		/// Mesh and name are stored as given without null checks; only the asset is validated, by
		/// the base constructor.
		/// </summary>
		internal MeshGeometry(GeometryAsset geometryAsset, Mesh mesh, string name) : base(geometryAsset)
		{
			Mesh = mesh;
			Name = name;
		}
		
		/// <summary>
		/// The source Mesh object used to create the Geometry.
		/// </summary>
		public Mesh Mesh { get; }
		
		/// <summary>
		/// The name given to this Geometry.
		/// </summary>
		public string Name { get; }
	}
}
