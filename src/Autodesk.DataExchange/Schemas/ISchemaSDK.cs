/*
 * Interface for fetching schemas by identifier, one at a time or in batches, for parsing schema
 * JSON, and for registering custom parameters.
 */
using Autodesk.DataExchange.Schemas.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Schemas;

internal interface ISchemaSDK
{
    Task<Schema> GetSchemaAsync(string entity);

    /// <summary>
    /// Null or empty identifiers are skipped, and downloaded schemas are keyed by their typeid.
    /// </summary>
    Task<Dictionary<string, Schema>> GetSchemasAsync(HashSet<string> entities);
    Schema GetSchema(string entity, string jsonSchemaString);
    Task<Dictionary<string, string>> RegisterCustomParameterSchemasAsync(string parameters, string url);
}
