using OneOf;

namespace Autodesk.DataExchange.DataModels
{
	/// OneOf classes that define a union of possible data types for parameter data.
	/// These will convert/create an instance of ParameterDataType given a convertible data type (bool, double, long, string)
	/// e.g., Can be constructed easily like `ParameterDataType container = "20";`

	[GenerateOneOf]
	public partial class ParameterDataType : OneOfBase<bool, double, long, string> { }
}
