using System;
using System.IO;
using Autodesk.DataExchange.SchemaObjects.Units;
using OneOf;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.DataModels.GeometryDataTypes;
using Autodesk.GeometryPrimitives.Data.DX;
using Autodesk.GeometryUtilities.MeshAPI;
using Mesh = Autodesk.GeometryUtilities.MeshAPI.Mesh;

namespace Autodesk.DataExchange.DataModels
{
	/// <summary>
	/// Defines the geometry properties used to construct a valid geometry object.
	/// </summary>
	public class GeometryProperties
	{
		/// <summary>
		/// Constructor for GeometryProperties
		/// </summary>
		/// <param name="filePath">Value containing a valid path to the source geometry file</param>
		/// <param name="renderStyle">RenderStyle to be applied to the geometry.</param>
		/// <param name="units">Units to be applied to the geometry (default in Feet)</param>
		/// <exception cref="ArgumentNullException">Thrown when the file path is null.</exception>
		/// <exception cref="FileNotFoundException">Thrown when the file at the given path cannot be found.</exception>
		public GeometryProperties(string filePath, RenderStyle renderStyle = null, Units units = null) : this(filePath, GetGeometryFormat(Path.GetExtension(filePath)), renderStyle, units)
		{
			
		}
		
		/// <summary>
		/// Constructor for GeometryProperties
		/// </summary>
		/// <param name="geometryData">Geometry data as either a <see cref="Step"/> or <see cref="Ifc"/> or <see cref="Obj"/> or <see cref="Bimdex"/> types.</param>
		/// <param name="renderStyle">Optional RenderStyle to be applied to the geometry.</param>
		/// <param name="units">Units to be applied to the geometry (default in Feet)</param>
		public GeometryProperties(
			OneOf<Step, Ifc, Obj, Bimdex> geometryData, 
			RenderStyle renderStyle = null, Units units = null)
		{
			// Switch runs exactly one branch, so format and filePath are always set.
			GeometryFormat format = default;
			var filePath = string.Empty;
			geometryData.Switch(
				step =>
				{
					format = GeometryFormat.Step;
					// Each payload is written to a new GUID-named file in the temp folder and is
					// not deleted here. Its extension matches GetGeometryFormat, so
					// IsFileBasedGeometry returns true for it.
					filePath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.stp");
					File.WriteAllBytes(filePath, step.Data);
				},
				ifc =>
				{
					format = GeometryFormat.Ifc;
					filePath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.ifc");
					File.WriteAllBytes(filePath, ifc.Data);
				},
				obj =>
				{
					format = GeometryFormat.Obj;
					filePath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.obj");
					File.WriteAllBytes(filePath, obj.Data);
					// The MTL file is written only when both its bytes and its name are given. It
					// keeps that name plus ".mtl" in the same temp folder, and File.WriteAllBytes
					// overwrites any file already there.
					if (obj.MtlBytes != null && obj.MtlFileName != null)
					{
						File.WriteAllBytes(
							Path.Combine(Path.GetTempPath(), $"{obj.MtlFileName}.mtl"),
							obj.MtlBytes);
					}
				},
				bimdex =>
				{
					format = GeometryFormat.Bimdex;
					filePath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.bimdex");
					File.WriteAllBytes(filePath, bimdex.Data);
				});

			this.Format = format;
			// Null units fall back to a default Units instance.
			this.Units = units ?? new Units();
			this.RenderStyle = renderStyle;
			this.FilePath = filePath;
		}

		
		/// <summary>
		/// Constructor for GeometryProperties
		/// </summary>
		/// <param name="mesh">A Mesh type with required mesh data.</param>
		/// <param name="meshName">The name assigned to the mesh element.</param>
		/// <param name="units">Units to be applied to the geometry (default in Feet).</param>
		public GeometryProperties(
			Mesh mesh, 
			string meshName,
			Units units = null)
		{
			// This path sets no FilePath, Format or RenderStyle. Format stays at its default and
			// IsFileBasedGeometry is false.
			Mesh = mesh;
			MeshName = meshName;
			this.Units = units ?? new Units();
		}
		
		/// <summary>
		/// Constructor for GeometryProperties
		/// </summary>
		/// <param name="filePath">Value containing a valid path to the source geometry file</param>
		/// <param name="format"> GeometryFormat of the file</param>
		/// <param name="renderStyle">RenderStyle to be applied to the source geometry.</param>
		/// <param name="units">Units to be applied to the geometry (default in Feet)</param>
		/// <exception cref="FileNotFoundException">Thrown when provided file path points to an invalid file.</exception>
		internal GeometryProperties(string filePath, GeometryFormat format, RenderStyle renderStyle = null, Units units = null)
		{
			// Only existence is checked. The format is taken as given and not compared with the
			// extension; IsFileBasedGeometry does that comparison later.
			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException($"File could not be found with filepath {filePath}");
			}
			
			FilePath = filePath;
			Format = format;
			this.RenderStyle = renderStyle;
			this.Units = units ?? new Units();
		}

		/// <summary>
		/// Constructor for GeometryProperties
		/// </summary>
		/// <param name="designPoint">A primitive will containing a DesignPoint geometry object.</param>
		/// <param name="renderStyle">RenderStyle to be applied to the source geometry.</param>
		/// <param name="units">Units to be applied to the geometry (default in Feet).</param>
		public GeometryProperties(DesignPoint designPoint, RenderStyle renderStyle = null, Units units = null)
		{
			this.Geometry = designPoint;
			this.RenderStyle = renderStyle;
			this.Units = units ?? new Units();
		}
		
		/// <summary>
		/// Constructor for GeometryProperties
		/// </summary>
		/// <param name="geometryContainer">A primitive containing a GeometryContainer geometry object.</param>
		/// <param name="renderStyle">RenderStyle to be applied to the source geometry.</param>
		/// <param name="units">Units to be applied to the geometry (default in Feet).</param>
		public GeometryProperties(GeometryContainer geometryContainer, RenderStyle renderStyle = null, Units units = null)
		{
			this.Geometry = geometryContainer;
			this.RenderStyle = renderStyle;
			this.Units = units ?? new Units();
		}

		/// <summary>
		/// Optional value containing a valid path to the source geometry file.
		/// </summary>
		public string FilePath { get; }
		
		/// <summary>
		/// Optional value containing enum describing the source geometry file format.
		/// </summary>
		public GeometryFormat Format { get; }
		
		/// <summary>
		/// Optional value containing RenderStyle data.
		/// </summary>
		public RenderStyle RenderStyle { get; }
		
		/// <summary>
		/// Optional value containing a primitive geometry (e.g., INode).
		/// </summary>
		public Autodesk.GeometryPrimitives.Data.Geometry Geometry { get; }
		
		/// <summary>
		/// Optional value containing a mesh geometry
		/// </summary>
		public Mesh Mesh { get; }
		
		/// <summary>
		/// Optional value containing a name assigned to the mesh element.
		/// </summary>
		public string MeshName { get; }
		
		/// <summary>
		/// Optional units used to define the geometry properties.
		/// </summary>
		public Units Units { get; }

		/// <summary>
		/// Checks if the object contains file-based geometry data by examining the file path and geometry format.
		/// </summary>
		/// <returns>True if the object is file-based geometry, otherwise false.</returns>
		public bool IsFileBasedGeometry() => File.Exists(FilePath) && GetGeometryFormat(Path.GetExtension(FilePath)) == Format;

		/// <summary>
		/// Checks if the object contains primitive geometry data.
		/// </summary>
		/// <returns>True if primitive data is present, otherwise false.</returns>
		public bool IsPrimitive() => this.Geometry != null;
		
		/// <summary>
		/// Checks if the object contains mesh geometry data.
		/// </summary>
		/// <returns>True if mesh data is present, otherwise false.</returns>
		public bool isMesh() => Mesh != null;
		
		
		private static GeometryFormat GetGeometryFormat(string extension)
		{
			// Path.GetExtension keeps the leading dot, and the match is case-sensitive.
			// "part.step" gives Step, while "PART.STP" gives Invalid.
			switch (extension)
			{
				case ".stp":
				case ".step":
					return GeometryFormat.Step;
				case ".obj":
					return GeometryFormat.Obj;
				case ".ifc":
					return GeometryFormat.Ifc;
				case ".bimdex":
					return GeometryFormat.Bimdex;
				default:
					return GeometryFormat.Invalid;
			}
		}
	}
}
