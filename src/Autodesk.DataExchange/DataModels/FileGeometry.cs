using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Interface;

namespace Autodesk.DataExchange.DataModels
{
    /// <summary>
    /// A geometry that is represented by an open type file.
    /// </summary>
    public class FileGeometry : ElementGeometry, IFileGeometry
	{
		internal string filePath;
		internal GeometryFormat _geometryFormat;

		internal FileGeometry(SchemaObjects.Assets.GeometryAsset geometryAsset)
			: base(geometryAsset)
		{
			// Starts as an empty list rather than null, so styles can be added without assigning a
			// list first.
			RenderStyles = new List<RenderStyle>();
		}

	
		/// <summary>
		/// The source filepath of the geometry.
		/// </summary>
		public string FilePath 
		{ 
			get 
			{ 
				return filePath; 
			}
			// The file must exist at the moment of assignment. Internal code writing filePath
			// directly skips this check.
			set 
			{
				// throw exception if file does not exists. 
				if (!File.Exists(value))
				{
					throw new Exception($"Invalid File Path - {value}");
				}
			
				filePath = value; 
			} 
		}
	
		/// FileGeometry can also have a list of RenderStyles that is associated. 
		public List<RenderStyle> RenderStyles { get; set; }
		
		/// <summary>
		/// The geometry format.
		/// </summary>
		public GeometryFormat Format 
		{ 
			get 
			{
				// Format has no public setter; its value comes only from the internal field.
				return this._geometryFormat;
			} 
		}
	}
}
