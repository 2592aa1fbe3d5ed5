using System;
using OneOf;
using OneOf.Types;

namespace Autodesk.DataExchange.DataModels.GeometryDataTypes
{
	/// <summary>
	/// Represents the geometry data for an Obj, which includes the .obj file bytes and .mtl file bytes.
	/// </summary>
	/// <seealso cref="GeometryStreamBase"/>
	public class Obj : GeometryStreamBase
	{
		/// <summary>
		/// Length of ".mtl", the suffix removed from the MTL filename below.
		/// </summary>
		private const int MtlExtensionLength = 4;
		/// <summary>
		/// Represents an Obj geometry data type
		/// </summary>
		/// <param name="objBytes">Obj geometry file bytes</param>
		/// <param name="mtlBytes">Mtl geometry file bytes</param>
		/// <param name="mtlFileName">
		/// The filename for the associated MTL file. This is typically used when the OBJ file references an external MTL file. 
		/// If the filename includes the ".mtl" extension, it is stored without it; otherwise, the filename is stored as provided.
		/// </param>
		public Obj(byte[] objBytes, byte[] mtlBytes = null, string mtlFileName = null) : base(objBytes)
		{
			// MtlBytes may be null; only the OBJ bytes are required, by the base constructor.
			MtlBytes = mtlBytes;
			
			// The match ignores case, so "Wood.MTL" becomes "Wood". A null or empty name, or one
			// without the suffix, is stored unchanged.
			if (!string.IsNullOrEmpty(mtlFileName) && mtlFileName.EndsWith(".mtl", StringComparison.OrdinalIgnoreCase))
			{
				MtlFileName = mtlFileName.Substring(0, mtlFileName.Length - MtlExtensionLength);
			}
			else
			{
				MtlFileName = mtlFileName;
			}
		}

		/// <summary>
		/// Provides the material bytes 
		/// </summary>
		public byte[] MtlBytes { get; }
		
		/// <summary>
		/// Provides the filename for associated mtl file, without the .mtl extension
		/// </summary>
		public string MtlFileName { get; }
		
		/// <summary>
		/// Geometry format type
		/// </summary>
		public override Core.Enums.GeometryFormat Format => Core.Enums.GeometryFormat.Obj;
	}

	/// <summary>
	/// Represents the geometry data for a STEP file, containing the raw file bytes.
	/// </summary>
	/// <seealso cref="GeometryStreamBase"/>
	public class Step : GeometryStreamBase
	{
		/// <summary>
		/// Represents a Step geometry data type
		/// </summary>
		/// <param name="data">Step file bytes</param>
		public Step(byte[] data) : base(data)
		{
		}
		
		/// <summary>
		/// Geometry format type
		/// </summary>
		public override Core.Enums.GeometryFormat Format => Core.Enums.GeometryFormat.Step;
	}
	
	/// <summary>
	/// Represents the geometry data for an IFC file, containing the raw file bytes.
	/// </summary>
	/// <seealso cref="GeometryStreamBase"/>
	public class Ifc : GeometryStreamBase
	{
		/// <summary>
		/// Represents an Ifc geometry data type
		/// </summary>
		/// <param name="data">Ifc file bytes</param>
		public Ifc(byte[] data) : base(data)
		{
		}
		
		/// <summary>
		/// Geometry format type
		/// </summary>
		public override Core.Enums.GeometryFormat Format => Core.Enums.GeometryFormat.Ifc;
	}
	
		
	/// <summary>
	/// Represents the base class for geometry data types. 
	/// This base class includes members/functionalites that are common across all geometry data types.
	/// </summary>
	/// <seealso cref="Step"/>
	/// <seealso cref="Ifc"/>
	/// <seealso cref="Obj"/>
	public abstract class GeometryStreamBase
	{
		/// <summary>
		/// Represents a Geometry Stream
		/// </summary>
		/// <param name="data">Geometry file bytes</param>
		/// <exception cref="ArgumentNullException">Geometry data cannot be null.</exception>
		protected GeometryStreamBase(byte[] data)
		{
			// Every derived format inherits this null check. An empty array is accepted, and the
			// array reference is stored as given, not copied.
			Data = data ?? throw new ArgumentNullException(nameof(data), "Geometry data cannot be null.");
		}

		/// <summary>
		/// Gets the raw geometry data bytes.
		/// </summary>
		public byte[] Data { get; }

		/// <summary>
		/// Gets the format of the geometry.
		/// </summary>
		public abstract Core.Enums.GeometryFormat Format { get; }
	}

	/// <summary>
	/// Represents the geometry data for a bimdex file, containing the raw file bytes.
	/// </summary>
	/// <seealso cref="GeometryStreamBase"/>
	public class Bimdex : GeometryStreamBase
	{
		/// <summary>
		/// Represents a Bimdex geometry data type
		/// </summary>
		/// <param name="data">Bimdex file bytes</param>
		public Bimdex(byte[] data) : base(data)
		{
		}
		
		/// <summary>
		/// Geometry format type
		/// </summary>
		public override Core.Enums.GeometryFormat Format => Core.Enums.GeometryFormat.Bimdex;
	}
}
