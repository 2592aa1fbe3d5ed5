using System = global::System;

namespace Autodesk.DataExchange.OpenAPI
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Autodesk.Newtonsoft.Json v13.0.3.0)")]
    public class CreateCollectionRequest
    {
        [Autodesk.Newtonsoft.Json.JsonProperty("projectId", Required = Autodesk.Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ProjectId { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("hubId", Required = Autodesk.Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HubId { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("host", Required = Autodesk.Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Host { get; set; } = default!;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
    
        [Autodesk.Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    }
}
