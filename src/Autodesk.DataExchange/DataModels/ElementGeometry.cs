/*
 * Wraps a GeometryAsset and exposes its units and parameters through the IElementGeometry members,
 * writing changes back to that asset. The unit properties pass straight through to the asset.
 * CreateParameter, UpdateParameters and DeleteParameter edit the asset's Parameters list and may
 * move the asset's status to ModifiedLocal, each under its own status rule. The Id is generated on
 * first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Converters.Utils;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Units;

namespace Autodesk.DataExchange.DataModels
{
	/// <summary>
	/// This provides an abstract base class for different geometry types
	/// </summary>
	public abstract class ElementGeometry : IElementGeometry
	{
		internal RenderStyle renderStyle;
		internal string id;

		/// <summary>
		/// The GeometryAsset built when Geometry is created
		/// </summary>
		internal GeometryAsset GeometryAsset { get; set; }

		/// <summary>
		/// Turns the asset's schema parameters into IParameter views for the getters and return
		/// values below.
		/// </summary>
		private readonly ParameterUtilites parameterUtilites = new ParameterUtilites();

		internal ElementGeometry(GeometryAsset geometryAsset)
		{
			if (geometryAsset == null)
				throw new ArgumentNullException(nameof(geometryAsset));
			
			this.GeometryAsset = geometryAsset;
		}

		/// <inheritdoc />
		public RenderStyle RenderStyle 
		{ 
			get
			{
				return renderStyle;
			} 
			set
			{
				this.renderStyle = value;
			}
		}

		/// <inheritdoc />
		public string Id
		{
			get
			{
				// A null or empty id gets a new GUID in "N" format, upper-cased: 32 hex digits
				// with no hyphens. Later reads return the same value.
				if (string.IsNullOrEmpty(id))
				{
					id = Guid.NewGuid().ToString("N").ToUpper();
				}
				return id;
			}
		}
		
		/// <inheritdoc />
		public Unit DisplayAngleUnit
		{
			get
			{
				return GeometryAsset.DisplayAngleUnit;
			}
			set
			{
				GeometryAsset.DisplayAngleUnit = value;
			}
		}
		
		/// <inheritdoc />
		public Unit DisplayLengthUnit
		{
			get
			{
				return GeometryAsset.DisplayLengthUnit;
			}
			set
			{
				GeometryAsset.DisplayLengthUnit = value;
			}
		}

		/// <inheritdoc />
		public Unit LengthUnit
		{
			get
			{
				return GeometryAsset.LengthUnit;
			}
			set
			{
				GeometryAsset.LengthUnit = value;
			}
		}

		/// <inheritdoc />
		public IEnumerable<IParameter> Parameters
		{
			get
			{
				if (GeometryAsset == null)
					return Enumerable.Empty<IParameter>();

				// Callers get an empty sequence rather than null when the helper returns nothing.
				return this.parameterUtilites.GetCombinedParameters(GeometryAsset) ?? Enumerable.Empty<IParameter>();
			}
		}

		/// <inheritdoc />
		public async Task<IParameter> CreateParameter(IParameter parameterDefinition)
		{
			if (parameterDefinition == null)
			{
				throw new ArgumentNullException(nameof(parameterDefinition),"parameterDefinition cannot be null.");
			}
			var parameterCreator = new ParameterCreator(new SchemaUtil());
			var parameter = await parameterCreator.CreateParameterAsync(parameterDefinition).ConfigureAwait(false);
			// The list must exist first, because AddParameter returns without adding anything when
			// Parameters is null.
			if (GeometryAsset.Parameters == null)
			{
				GeometryAsset.Parameters = new List<SchemaObjects.Components.Parameter>();
			}

			// Throws ArgumentException for a duplicate custom name, so the status below stays
			// unchanged.
			AddParameter(parameter);
			// Only Created and Modified assets move to ModifiedLocal. CreatedLocal and every other
			// status are left as they are.
			if (GeometryAsset.Status == SchemaObjects.Assets.Status.Created || GeometryAsset.Status == SchemaObjects.Assets.Status.Modified)
				GeometryAsset.SetStatus(SchemaObjects.Assets.Status.ModifiedLocal);


			return parameterUtilites.GetParameter(parameter);
		}

		/// <inheritdoc />
		public IParameter UpdateParameter(string schemaId, ParameterDataType value)
		{
			if (string.IsNullOrEmpty(schemaId))
				throw new ArgumentNullException(nameof(schemaId), "schemaId cannot be null or empty.");

			if (value == null || value.Value == null)
				throw new ArgumentNullException(nameof(value), "value cannot be null.");

			// Returns null when the schema id is not found or the value is rejected, because the
			// update list is then empty.
			return this.UpdateParameters(new Dictionary<string, ParameterDataType> { { schemaId, value } })
				.FirstOrDefault();
		}

		/// <inheritdoc />
		public IEnumerable<IParameter> UpdateParameters(IDictionary<string, ParameterDataType> parameterUpdates)
		{
			if (parameterUpdates == null)
				throw new ArgumentNullException(nameof(parameterUpdates), "parameterUpdates cannot be null.");

			if (!parameterUpdates.Any()) 
				return Enumerable.Empty<IParameter>();

			// With no parameter list there is nothing to match, so an empty result is returned
			// instead of an exception.
			if (GeometryAsset.Parameters == null)
				return Enumerable.Empty<IParameter>();
			
			var updatedParameters = new List<IParameter>();
			bool statusSet = false;

			foreach (var update in parameterUpdates)
			{
				string schemaId = update.Key;
				ParameterDataType newValue = update.Value;

				if (string.IsNullOrEmpty(schemaId))
					continue;

				// Find returns the first parameter with this SchemaId. Unknown ids are skipped
				// without an error.
				var geometryParameter = GeometryAsset.Parameters.Find(parameter => parameter?.SchemaId == schemaId);
				if (geometryParameter == null)
					continue;

				try
				{
					// A value that does not fit the parameter's type is skipped silently. An
					// InvalidCastException is logged and the loop goes on to the next entry.
					if (!parameterUtilites.IsValidParameterValue(geometryParameter.Type, newValue))
						continue;
				
					geometryParameter.ParameterValue = newValue.Value;
					updatedParameters.Add(parameterUtilites.GetParameter(geometryParameter));
				
					// The status is set at most once per call. A CreatedLocal asset keeps that
					// status so it still counts as newly created.
					if (!statusSet && GeometryAsset.Status != SchemaObjects.Assets.Status.CreatedLocal)
					{
						GeometryAsset.SetStatus(SchemaObjects.Assets.Status.ModifiedLocal);
						statusSet = true;
					}
				}
				catch (InvalidCastException ex)
				{
					// Log the issue and continue processing other parameters
					Logging.logger?.Warning($"Skipping parameter '{schemaId}' with invalid value: {ex.Message}", nameof(UpdateParameters));
				}
			}

			return updatedParameters;
		}

		/// <inheritdoc />
		public bool DeleteParameter(string schemaId)
		{
			if (string.IsNullOrEmpty(schemaId))
				throw new ArgumentNullException(nameof(schemaId), "schemaId cannot be null or empty.");

			// When Parameters is null, the null-conditional call gives null and the method returns
			// false.
			var parameter = GeometryAsset.Parameters?.Find(parameter => parameter?.SchemaId == schemaId);
			if (parameter != null)
			{
				GeometryAsset.Parameters.Remove(parameter);
				if(GeometryAsset.Status != SchemaObjects.Assets.Status.CreatedLocal)
						GeometryAsset.SetStatus(SchemaObjects.Assets.Status.ModifiedLocal);
				return true;
			}
			return false;
		}

		private void AddParameter(SchemaObjects.Components.Parameter parameter)
		{
			if (GeometryAsset.Parameters == null || parameter == null)
				return;

			// Non-custom parameters are appended without a duplicate check. Custom parameters must
			// have a unique Name.
			if (!parameter.IsCustomParameter)
			{
				GeometryAsset.Parameters.Add(parameter);
				return;
			}
			var existingParameter = GeometryAsset.Parameters.Find(p => p?.Name == parameter.Name);
			if (existingParameter == null)
			{
				GeometryAsset.Parameters.Add(parameter);
				return;
			}
			Logging.logger?.Error($"Parameter with name '{parameter.Name}' already exists for the geometry.", nameof(AddParameter));
			throw new ArgumentException($"Parameter with name '{parameter.Name}' already exists for the geometry.");
		}
	}
}
