using System;
using Autodesk.DataExchange.Models.Components;
using Autodesk.DataExchange.SchemaObjects.Units;

namespace Autodesk.DataExchange.DataModels
{
	/// <summary>
	/// This class represents the properties of an element.
	/// </summary>
	public class ElementProperties
	{
		/// <summary>
		/// Constructor for ElementProperties with all properties required for both parent and child elements.
		/// </summary>
		/// <param name="category">category of the element.</param>
		/// <param name="name">name of the element.</param>
		/// <param name="family">family of the element.</param>
		/// <param name="type">type of the element.</param>
		/// <param name="elementId">id of the element.</param>
		/// <param name="transformation">transformation of the element.</param>
		/// <param name="lengthUnit">The length unit for the element. If not provided then by default feet unit is set.</param>
		/// <param name="displayLengthUnit">The display length unit for the element. If not provided then by default feet unit is set.</param>
		public ElementProperties(string elementId, 
			string name,
			string category = null,
			string family = null,
			string type = null,
			Transformation transformation = null,
			Unit lengthUnit = null,
			Unit displayLengthUnit = null)
		{
			// Only elementId and name are required. Empty strings are rejected as well as null,
			// and both cases throw ArgumentNullException.
			if (string.IsNullOrEmpty(elementId))
			{
				throw new ArgumentNullException(nameof(elementId), "Element ID cannot be null or empty.");
			}

			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name), "Name cannot be null or empty.");
			}
		
			// Category, Family, Type and Transformation may stay null here. Category is enforced
			// only later by Validate, and only for elements without a parent.
			ElementId = elementId;
			Category = category;
			Family = family;
			Type = type;
			Name = name;
			Transformation = transformation;
			// A null unit falls back to feet, so LengthUnit and DisplayLengthUnit are never null
			// after construction.
			LengthUnit = lengthUnit ?? UnitFactory.Feet;
			DisplayLengthUnit = displayLengthUnit ?? UnitFactory.Feet;
		}

		/// <summary>
		/// The user-facing name
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// The transform of the element
		/// </summary>
		public Transformation Transformation { get; }

		/// <summary>
		/// The element id of the element
		/// </summary>
		public string ElementId { get; }

		/// <summary>
		/// The Category of the element
		/// </summary>
		public string Category { get; }
		/// <summary>
		/// The Family of the element
		/// </summary>
		public string Family { get; }
		/// <summary>
		/// The type of the element
		/// </summary>
		public string Type { get; }

		/// <summary>
		/// The length unit for the element. If not provided then by default feet unit is set.
		/// </summary>
		public Unit LengthUnit { get; }

		/// <summary>
		/// The display length unit for the element. If not provided then by default feet unit is set.
		/// </summary>
		public Unit DisplayLengthUnit { get; }

		/// <summary>
		/// Validates the properties of the element.
		/// </summary>
		/// <param name="hasParent">True if has parent id and false otherwise.</param>
		/// <returns>True if properties are valid.</returns>
		public bool Validate(bool hasParent)
		{
			// The properties are get-only and already checked in the constructor, so these two
			// checks repeat the constructor's rules.
			if (string.IsNullOrEmpty(ElementId)) 
			{
				throw new ArgumentNullException(nameof(ElementId), "Element ID cannot be null or empty.");
			}

			if (string.IsNullOrEmpty(Name)) 
			{
				throw new ArgumentNullException(nameof(Name), "Name cannot be null or empty.");
			}
			
			// An element without a parent must have a category.
			if (!hasParent && string.IsNullOrEmpty(Category))
			{
				throw new ArgumentNullException(nameof(Category), "Category cannot be null or empty.");
			}

			// This method never returns false; any failed rule surfaces as an exception instead.
			return true;
		}
	}
}
