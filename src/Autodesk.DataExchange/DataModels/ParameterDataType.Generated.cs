using OneOf;

namespace Autodesk.DataExchange.DataModels
{
	// The members that OneOf's source generator adds for [GenerateOneOf] (the generator is not part of this build):
	// a constructor from the union, and conversions from and to each of its types.
	public partial class ParameterDataType
	{
		/// <summary>
		/// Creates a ParameterDataType holding the value of the union.
		/// </summary>
		public ParameterDataType(OneOf<bool, double, long, string> _) : base(_) { }

		/// <summary>
		/// The implicit conversions let a plain bool, double, long or string be passed wherever a
		/// ParameterDataType is expected.
		/// </summary>
		public static implicit operator ParameterDataType(bool _) => new ParameterDataType(_);
		/// <summary>
		/// Each explicit cast reads its matching case; OneOf's AsTn throws when the value holds a
		/// different case.
		/// </summary>
		public static explicit operator bool(ParameterDataType _) => _.AsT0;

		public static implicit operator ParameterDataType(double _) => new ParameterDataType(_);
		public static explicit operator double(ParameterDataType _) => _.AsT1;

		public static implicit operator ParameterDataType(long _) => new ParameterDataType(_);
		public static explicit operator long(ParameterDataType _) => _.AsT2;

		public static implicit operator ParameterDataType(string _) => new ParameterDataType(_);
		public static explicit operator string(ParameterDataType _) => _.AsT3;
	}
}
