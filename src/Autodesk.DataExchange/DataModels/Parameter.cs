using System;
using Autodesk.DataExchange.Interface;
using Autodesk.Parameters;

namespace Autodesk.DataExchange.DataModels
{
	/// <summary>
	/// Represents a parameter (formally known as a property) that will be added to an object.
	/// A parameter may have any number of defined schema, with units, etc.
	/// </summary>
	public class Parameter : IParameter
	{
		/// <summary>
		/// This is a flag that is used to control whether or not we filter for Parameters that have a matching Field ID.
		/// </summary>
		[Obsolete("Deprecated IsForceCheckFSSSChemaPresent, use IsCustomParameter instead.", true)]
		public bool IsForceCheckFSSSChemaPresent { get; set; } = true;
		
		/// <summary>
		/// Constructor for Parameter given a <see cref="ParameterSchemaId"/> and <see cref="ParameterDataType"/>
		/// </summary>
		/// <param name="parameterSchemaId">Parameter Schema ID</param>
		/// <param name="value">ParameterDataType value</param>
		public Parameter(ParameterSchemaId parameterSchemaId, ParameterDataType value)
		{
			// A null parameterSchemaId throws NullReferenceException here. Schema parameters keep
			// only the ID string; Name and SpecID stay unset and IsCustomParameter stays false.
			SchemaId = parameterSchemaId.ToString();
			this._value = value;
		}
		
		/// <summary>
		/// Overloaded Constructor for Custom Parameter in Revit
		/// </summary>
		/// <param name="parameterName">Parameter name</param>
		/// <param name="value">ParameterDataType value</param> 
		/// <param name="specID">Optional, this is internal spec id used to create a custom parameter in revit.  By default, based on ParameterDataType, value will be assinged based on following logic bool - PARAMETER_TYPE_YES_NO, double - PARAMETER_TYPE_NUMBER, long - PARAMETER_TYPE_INTEGER, string - PARAMETER_TYPE_TEXT</param>
		public Parameter(string parameterName, ParameterDataType value, string specID = "")
		{
			// Custom parameters carry an empty SchemaId rather than null, and are marked by
			// IsCustomParameter and identified by Name.
			SchemaId = string.Empty;
			Name = parameterName;
			this._value = value;
			// A null or empty specID is replaced by one derived from the type the value holds.
			this.SpecID = string.IsNullOrEmpty(specID) ? GetSpecID(value) : specID; 
			IsCustomParameter = true;
		}

		private string GetSpecID(ParameterDataType dataType)
		{
			// Each lambda is matched by position to bool, double, long and string, the order of
			// the OneOf type arguments. Reordering them still compiles but maps a type to the
			// wrong spec.
			return dataType.Match(
				_ => Autodesk.Parameters.Spec.PARAMETER_TYPE_YES_NO.DisplayName(),
				_ => Autodesk.Parameters.Spec.PARAMETER_TYPE_NUMBER.DisplayName(),
				_ => Autodesk.Parameters.Spec.PARAMETER_TYPE_INTEGER.DisplayName(),
				_ => Autodesk.Parameters.Spec.PARAMETER_TYPE_TEXT.DisplayName()
			);
		}

		/// <summary>
		/// The value may be null here, and Value dereferences it, so Value must not be read on such
		/// an instance.
		/// </summary>
		internal Parameter(ParameterDataType value = null)
		{
			this._value = value;
		}

		internal ParameterDataType _value { get; }

		/// <summary>
		/// The Value to be added.
		/// </summary>
		public object Value { get { return this._value.Value; } }

		/// <summary>
		/// identify built-in parameters.
		/// </summary>
		internal bool IsBuiltInParameter { get; private set; }

		/// <summary>
		/// Indicate whether or not the parameter is custom parameter.
		/// If true, custom parameter will be created based on passed values.
		/// </summary>
		public bool IsCustomParameter { get; set; }

		/// <summary>
		/// Name of the parameter.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Parameter description.
		/// </summary>
		public string Description { get; set; }


		/// <summary>
		/// Parameter Sample test
		/// </summary>
		public string SampleText { get; set; }

		/// <summary>
		/// Group name of the parameter.
		/// </summary>
		public string GroupName { get; set; }

		/// <summary>
		/// Spec name of the parameter.
		/// </summary>
		public string SpecName { get; set; }

		/// <summary>
		/// Indicate whether or not the parameter is read only.
		/// </summary>
		public bool ReadOnly { get; set; }

		/// <summary>
		/// Identify if parameter is referenced parameter or not.
		/// </summary>
		public bool IsReferenceParameter { get; set; }

		/// <summary>
		/// Internal spec id.
		/// </summary>
		public string SpecID { get; internal set; }

		/// <summary>
		/// Group id of the parameter.
		/// </summary>
		public string GroupID { get; set; }


		/// <summary>
		/// Indicates whether or not the parameter is type parameter.
		/// This is forced into being false and is now deprecated.
		/// </summary>
		[Obsolete("Deprecated IsTypeParameter", true)]
		public bool IsTypeParameter { get; set; }
		
		/// <summary>
		/// Schema Id for this parameter.
		/// </summary>
		public string SchemaId { get; internal set; }
	}
}
