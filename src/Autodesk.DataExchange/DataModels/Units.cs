using Autodesk.DataExchange.SchemaObjects.Units;

namespace Autodesk.DataExchange.DataModels
{
	/// <summary>
	/// Defines the unit properties used to configure a geometry object.
	/// </summary>
	public class Units
	{
		/// <summary>
		/// Constructor for Units
		/// </summary>
		/// <param name="lengthUnit">length unit</param>
		/// <param name="displayLengthUnit">display length unit</param>
		/// <param name="displayAngleUnit">display angle unit</param>
		public Units(Unit lengthUnit = null, Unit displayLengthUnit = null, Unit displayAngleUnit = null)
		{
			// Null arguments fall back to feet for the two length units and radians for the angle
			// unit, so none of the three properties is ever null.
			LengthUnit = lengthUnit ?? UnitFactory.Feet;
			DisplayLengthUnit = displayLengthUnit ?? UnitFactory.Feet;
			DisplayAngleUnit = displayAngleUnit ?? UnitFactory.Radian;
		}

		/// <summary>
		/// Optional length unit used to create geometry.
		/// </summary>
		public Unit LengthUnit { get; }
		
		/// <summary>
		/// Optional display length unit used to create geometry.
		/// </summary>
		public Unit DisplayLengthUnit { get; }
		
		/// <summary>
		/// Optional display angle unit used to create geometry.
		/// </summary>
		public Unit DisplayAngleUnit { get; }
	}
}
