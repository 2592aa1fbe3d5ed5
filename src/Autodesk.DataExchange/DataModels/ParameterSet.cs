using System.Collections.Generic;
using Autodesk.DataExchange.Interface;

namespace Autodesk.DataExchange.DataModels
{
	/// <summary>
	/// Defines a ParameterSet object to hold a collection of parameters.
	/// </summary>
	/// <seealso cref="Parameter"/>
	public class ParameterSet : Parameter
	{
		/// <summary>
		/// Gets or sets the collection of parameters.
		/// </summary>
		public List<IParameter> Parameters { get; set; } = new List<IParameter>();


		/// <summary>
		/// Sets are created only inside the library. The value defaults to null, so Value must not
		/// be read on a set built without one.
		/// </summary>
		internal ParameterSet(ParameterDataType value = null) : base(value)
		{
		}

		/// <summary>
		/// The ID of the parameter set.
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Return Type ID - "ParameterSet".
		/// </summary>
		/// <returns> Type ID of the parameter. </returns>
		public string ToTypeId()
		{
			// A fixed type tag that does not depend on any instance state.
			return "ParameterSet";
		}


	}
}
