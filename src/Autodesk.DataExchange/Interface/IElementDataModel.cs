using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.DataModels;

namespace Autodesk.DataExchange.Interface
{
    /// <summary>
    /// GetAllElements skips deleted elements. A full picture of a revision range therefore needs
    /// GetAllElements plus GetDeletedElements with the same revision list.
    /// </summary>
    public interface IElementDataModel
    {
        /// <summary>
        /// Retrieves the collection of <see cref="Element"/> from elements within the exchange.
        /// </summary>
        IEnumerable<Element> DeletedElements { get; }

        /// <summary>
        /// Retrieves the collection of all <see cref="Element"/> within the exchange.
        /// </summary>
        IEnumerable<Element> Elements { get; }

        /// <summary>
        /// Retrieves the collection of all <see cref="Element"/> without parent within the exchange.
        /// </summary>
        IEnumerable<Element> TopLevelElements { get; }

        /// <summary>
        /// Adds a new <see cref="Element"/> to the exchange given the property data to create it with.
        /// </summary>
        Element AddElement(ElementProperties properties);

        /// <summary>
        /// Adds a new <see cref="Element"/> to the exchange given the property data and parent to create within.
        /// </summary>
        Element AddElement(ElementProperties properties, Element parent);

        /// <summary>
        /// Creates a new type based parameter given a parameter definition for it and the type name it should be assigned to.
        /// </summary>
        Task<IParameter> CreateTypeParameterAsync(string type, IParameter parameterDefinition);

        /// <summary>
        /// Adds a new custom parameter with given type, name, value and description, but without schemaId.
        /// </summary>
        Task<IParameter> AddParameterAsync(IParameter parameterDefinition);

        /// <summary>
        /// Deletes the element with the given elementId from the ElementDataModel by calling ElementDataModel_RemoveElementFrom translator 
        /// method. If element is being deleted, all child elements are deleted along with the element.
        /// </summary>
        /// <param name="elementId">Element Id of the element to be deleted from the ElementDataModel</param>
        /// <returns>True if element deleted or else False</returns>
        bool DeleteElement(string elementId);

        /// <summary>
        /// Deletes the type parameter with the given type and schemaId
        /// </summary>
        /// <param name="type">Type of parameter</param>
        /// <param name="schemaId">Schema Id of parameter</param>
        /// <returns>True if parameter deleted or else False</returns>
        bool DeleteTypeParameter(string type, string schemaId);

        /// <summary>
        /// Gets the elements specified in element revisions added till now.
        /// Note: Ignores those that are deleted, instead use it along with <see cref="GetDeletedElements"/> or <see cref="DeletedElements"/>.
        /// </summary> 
        /// <param name="revisions">Only include elements that were created or modified in provided revisions</param>
        /// <returns>Elements from the exchange if any</returns>
        IEnumerable<Element> GetAllElements(IEnumerable<string> revisions);

        /// <summary>
        /// Gets the new elements added in revision after the specified revision.
        /// This will return all elements that are internally marked with <see cref="Status.Created"/> or <see cref="Status.CreatedLocal"/>.
        /// Note: If an element is reported as <see cref="Status.Created"/>, that it was created in an earlier revision than the one specified is undefined behavior, and should not be trusted.
        /// </summary>
        /// <param name="newerRevisions">Elements returned must be created in or after one of these revisions</param>
        /// <returns>The collection of <see cref="Element"/> that are internally marked with <see cref="Status.Created"/> or <see cref="Status.CreatedLocal"/>.</returns>
        IEnumerable<Element> GetCreatedElements(IEnumerable<string> newerRevisions);

        /// <summary>
        /// Gets the deleted elements added in revisions after the specified revision.
        /// This will return all elements that are internally marked with <see cref="Status.Deleted"/> or <see cref="Status.DeletedLocal"/>.
        /// Note: If an element is reported as <see cref="Status.Deleted"/>, that it was deleted in an earlier revision than the one specified is undefined behavior, and should not be trusted.
        /// </summary>
        /// <param name="newerRevisions">Elements returned must be deleted in or after one of these revisions</param>
        /// <returns>The collection of <see cref="Element"/> that are internally marked with <see cref="Status.Deleted"/> or <see cref="Status.DeletedLocal"/>.</returns>
        IEnumerable<Element> GetDeletedElements(IEnumerable<string> newerRevisions);

        /// <summary>
        /// Gets <see cref="Element"/> based on the given id.
        /// </summary>
        /// <param name="id">The schemaId of the element</param>
        /// <returns>The element from the data model.</returns>
        Element GetElementById(string id);

        /// <summary>
        /// Gets geometries for the elements in the <see cref="ElementDataModel"/> object.
        /// </summary>
        /// <param name="elements">Collection of <see cref="Element"/> to get geometry for</param>
        /// <param name="cancellationToken">Cancellation token used in cancelling the async process if needed at anypoint</param>
        /// <returns>The collection of <see cref="Element"/> and it's <see cref="ElementGeometry"/> for which geometries are found</returns>
        Task<Dictionary<Element, IEnumerable<ElementGeometry>>> GetElementGeometriesAsync(IEnumerable<Element> elements, CancellationToken cancellationToken = default, GeometryOutputOptions geometryOutputOptions = null);

        /// <summary>
        /// Gets the modified element since specified revision.
        /// This will return all elements that are internally marked with <see cref="Status.Modified"/> or <see cref="Status.ModifiedLocal"/>.
        /// Note: If an element is reported as <see cref="Status.Modified"/>, that it was modified in an earlier revision than one specified is a undefined behavior, and should not be trusted.
        /// </summary>
        /// <param name="newerRevisions">Elements returned must be modified in or after one of these revisions</param>
        /// <returns>The collection of <see cref="Element"/> that are internally marked with <see cref="Status.Modified"/> or <see cref="Status.ModifiedLocal"/>.</returns>
        IEnumerable<Element> GetModifiedElements(IEnumerable<string> newerRevisions);

        /// <summary>
        /// Gets the type parameters from all the known types in the model for querying specific or all types.
        /// </summary>
        /// <param name="types">The optional list of types to target for queries.</param>
        /// <returns>A mapping of all known types to their parameters.</returns>
        IDictionary<string, IEnumerable<IParameter>> GetTypeParameters(IEnumerable<string> types = null);

        /// <summary>
        /// Sets the element's geometry on the exchange model from the given list of <see cref="ElementGeometry"/>.
        /// </summary>
        void SetElementGeometry(Element element, List<ElementGeometry> geometryList);

        /// <summary>
        /// Updates the element with given properties or any extra parameter, requires at least one property to be updated.        
        /// </summary>
        /// <param name="elementId">Element Id of the element to be updated</param>
        /// <param name="properties">An <see cref="ElementProperties"/> value to update</param>
        /// <returns>True if update is successful or False if no element was updated</returns>
        bool UpdateElement(string elementId, ElementProperties properties);


        /// <summary>
        /// Updates the type parameter definition or value for the given type and parameter definition schemaId.
        /// </summary>
        /// <param name="type">Element type where parameter exists</param>
        /// <param name="schemaId">Schema Id of parameter that need to be updated</param>
        /// <param name="value">A new value for the type parameter</param>
        /// <returns>Updated type parameter</returns>
        IParameter UpdateTypeParameter(string type, string schemaId, ParameterDataType value);
    }
}
