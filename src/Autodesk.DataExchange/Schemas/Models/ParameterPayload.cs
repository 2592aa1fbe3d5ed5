/*
 * JSON shape of one custom parameter. SDK deserializes a list of these only to join their Name
 * values into a status message.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Schemas.Models;



public class ParameterPayload
{
    [JsonProperty("id")] 
    public string Id { get; set; }
    [JsonProperty("dataTypeId")]
    public string DataTypeId { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("readOnly")]
    public bool ReadOnly { get; set; }
}
