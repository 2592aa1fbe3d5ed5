using System.Collections.Generic;
using System.Threading.Tasks;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Models.Components;
using Autodesk.DataExchange.SchemaObjects.Units;

namespace Autodesk.DataExchange.Interface
{
    /// <summary>
    /// Transformation and the length units are settable. Instance parameters change only through
    /// the Create, Update and Delete methods.
    /// </summary>
    public interface IElement
    {
        string Category { get; }
        string Family { get; }
        bool HasGeometry { get; }
        string Id { get; }
        IEnumerable<IParameter> InstanceParameters { get; }
        string Name { get; set; }
        Transformation Transformation { get; set; } // Changing it allows updating transformation. Returns identity if no transformation present
        Unit LengthUnit { get; set; } // Default comes from ElementDataModel, can edit/delete. Though should not modify geometry!! But can be provide one unit and request geometry as different unit
        Unit DisplayLengthUnit { get; set; } // same as above
        Task<IParameter> CreateInstanceParameterAsync(IParameter parameterDefinition);
        Task<IEnumerable<IParameter>> CreateInstanceParametersAsync(IEnumerable<IParameter> parameterDefinitions);
        void CreateReferenceParameter(string schemaId, string referenceId);
        bool DeleteInstanceParameter(string schemaId);
        IEnumerable<Element> GetChildElements();
        IParameter UpdateInstanceParameter(string schemaId, ParameterDataType value);
        IEnumerable<IParameter> UpdateInstanceParameters(IDictionary<string, ParameterDataType> parameterUpdates);
        /// <summary>
        /// Returns an int, while the single-item DeleteInstanceParameter returns a bool.
        /// </summary>
        int DeleteInstanceParameters(IEnumerable<string> schemaIds);
    }
}
