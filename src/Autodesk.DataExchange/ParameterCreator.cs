/*
 * Turns parameter definitions into schema parameter components, and builds reference parameters
 * whose name is cut out of the schema id. CreateParameterAsync validates the definition, copies
 * its fields and fills in defaults: the EngineeringData group when GroupID is null, and empty
 * description and sample text. Custom parameters then get a hashed SchemaId. Any failure is logged
 * and rethrown.
 */
using Autodesk.DataExchange.Converters.Utils;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Parameters;
using Autodesk.Parameters;
using System;
using System.Threading.Tasks;
using SchemaObject = Autodesk.DataExchange.SchemaObjects.Components.Parameter;

namespace Autodesk.DataExchange
{
	internal class ParameterCreator
	{
		internal SchemaUtil SchemaUtil;
		internal InstanceAsset.AddSchemaObject AddSchema;
		internal ParameterUtilites ParameterUtilites;
		public ParameterCreator(SchemaUtil schemaUtil)
		{
			SchemaUtil = schemaUtil;
			ParameterUtilites = new ParameterUtilites();
		}

		private string getTypeId(ParameterDataType type)
		{
			// The lambdas follow the order of the value kinds, bool, float64, int64 and string,
			// and map them to the type names "Bool", "Float64", "Int64" and "String".
			return type.Match(_ => "Bool", _ => "Float64", _ => "Int64", _ => "String");
		}

		internal async Task<SchemaObject> CreateParameterAsync(IParameter parameterDefinition)
		{
			try
			{
				if (parameterDefinition == null)
				{
					throw new ArgumentNullException(nameof(parameterDefinition), "Parameter definition cannot be null.");
				}

				if (parameterDefinition.IsCustomParameter && string.IsNullOrEmpty(parameterDefinition.Name))
				{
					throw new ArgumentException("Parameter Name cannot be null or empty for custom parameters.");
				}

				// The cast needs the concrete DataModels.Parameter; any other IParameter
				// implementation throws InvalidCastException, which is logged and rethrown.
				SchemaObject parameter1 = new SchemaObject()
				{
					Name = parameterDefinition.Name,
					SchemaId = parameterDefinition.SchemaId,
					Type = getTypeId(((DataModels.Parameter)parameterDefinition)._value),
					ParameterValue = parameterDefinition.Value,
					Spec = new Autodesk.DataExchange.SchemaObjects.Components.Spec { TypeId = parameterDefinition.SpecID },
					ReadOnly = parameterDefinition.ReadOnly,
					Group = new Autodesk.DataExchange.SchemaObjects.Parameters.Group { TypeId = parameterDefinition.GroupID != null ? parameterDefinition.GroupID : EnumExtensions.DisplayName(Autodesk.Parameters.Group.EngineeringData) },
                    Description = parameterDefinition.Description ?? string.Empty,
                    SampleText = parameterDefinition.SampleText ?? string.Empty
                };
				if (parameterDefinition.IsCustomParameter)
				{
					// The hash is computed only after the other fields are filled in, since the
					// whole component is passed to it; the earlier check ensures a custom
					// parameter has a name here.
					parameter1.SchemaId = ParameterUtilites.FormulateUniqueHashedID(parameter1);
					parameter1.IsCustomParameter = parameterDefinition.IsCustomParameter;
				}
				return parameter1;
			}
			catch (Exception ex)
			{
				Logging.logger?.Error("Create Parameter exception:" + ex.Message, nameof(CreateParameterAsync));
				throw;
			}
		}

		internal ReferenceParameter CreateReferenceParameter(string schemaId, string referenceId)
		{
			var refParameter1 = new ReferenceParameter
			{

				SchemaName = schemaId,
				SchemaId = schemaId,
			};
			refParameter1.Reference = new ReferenceComponent { Id = referenceId };
			// The name is the text between the first ':' and the first '-' after it. For example,
			// "autodesk.parameter:height-1.0.0" gives "height". A schema id without ':' throws
			// IndexOutOfRangeException.
			var name = refParameter1.SchemaName.Split(':')[1].Split('-')[0];
			refParameter1.Name = name;
			return refParameter1;
		}

		public ReferenceNameOnlyParameter CreateReferenceNameOnlyParameters(string schemaId, string referencedEntityName)
		{
			var reference = new ReferenceNameOnlyParameter
			{
				SchemaName = schemaId,
				SchemaId = schemaId,
				ReferencedEntityName = referencedEntityName
			};
			// Derives the name the same way as CreateReferenceParameter, so both kinds of
			// reference get the same name from the same schema id.
			var name = reference.SchemaName.Split(':')[1].Split('-')[0];
			reference.Name = name;
			return reference;
		}
	}
}
