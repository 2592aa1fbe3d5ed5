using System;
using Autodesk.DataExchange.Interface;

namespace Autodesk.DataExchange.DataModels
{
	/// <summary>
	/// Define a Parameter Schema ID for the Schema Verticals
	/// </summary>
	public class ParameterSchemaId
	{
		/// <summary>
		/// Constructor for ParameterSchemaId
		/// </summary>
		/// <param name="id">ID of the Parameter</param>
		public ParameterSchemaId(string id)
		{
			// Only null is rejected; an empty string is accepted as an ID. This throws
			// ArgumentException, not ArgumentNullException.
			if (id == null)
				throw new ArgumentException("Parameter schema ID cannot be null.", nameof(id));

			Id = id;
		}

		/// <summary>
		/// ID of the Parameter
		/// </summary>
		public string Id { get; }
		
		/// <summary>
		/// Provides string representation of the type.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Parameter's schema constructor uses this to fill SchemaId, so it must return the
			// bare ID.
			return Id;
		}
	}
}
