#pragma warning disable 108 // Disable "CS0108 'BinaryDownloadResponseItem.ToString()' hides inherited member 'object.ToString()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 'BinaryDownloadResponseItem.Equals(object?)' hides inherited member 'object.Equals(object?)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 612 // Disable "CS0612 '...' is obsolete"
#pragma warning disable 1573 // Disable "CS1573 Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member ..."
#pragma warning disable 8073 // Disable "CS8073 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 3016 // Disable "CS3016 Arrays as attribute arguments is not CLS-compliant"
#pragma warning disable 8603 // Disable "CS8603 Possible null reference exception."

namespace Autodesk.DataExchange.OpenAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class BinaryDownloadResponseItem 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("revisionId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RevisionId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("downloadUrl", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DownloadUrl { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("status", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Status { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("reason", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Reason { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class PaginatedParameterResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("nextLink", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NextLink { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("value", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ParameterResponse> Value { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class ParameterResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("type", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Type { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("description", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("spec", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Spec { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("storageUnit", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageUnit { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class PaginatedSpaceResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("pagination", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Pagination Pagination { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("results", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SpaceResponse> Results { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("root", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Root { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class SnapshotResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("createdBy", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AuditEntity CreatedBy { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lastModifiedBy", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AuditEntity LastModifiedBy { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("type", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Type { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("attributes", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AttributeResponse Attributes { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("components", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ComponentEntityResponse Components { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("revisionId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RevisionId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("deleted", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class ChangeSet 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("splitTypeId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SplitTypeId SplitTypeId { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class PaginatedRevisionResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("pagination", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Pagination Pagination { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("results", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<RevisionResponse> Results { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("root", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Root { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class RevisionResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("createdBy", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AuditEntity CreatedBy { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lastModifiedBy", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AuditEntity LastModifiedBy { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("revisionId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RevisionId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("attributeChanged", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool AttributeChanged { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("attributeChangeSet", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<AttributeResponse> AttributeChangeSet { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("resourceId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResourceId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("changeTime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset ChangeTime { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("componentChanged", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ComponentChanged { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("componentChangeSet", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ChangeSet ComponentChangeSet { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("permissionChanged", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool PermissionChanged { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("permissionChangeSet", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ChangeSet PermissionChangeSet { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class SplitTypeId 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("enum", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Enum { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class PaginatedRelationshipResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("pagination", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Pagination Pagination { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("results", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<RelationshipResponse> Results { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("root", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Root { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class PaginatedSyncUrlResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("pagination", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Pagination Pagination { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("results", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SyncUrlResponse> Results { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("root", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Root { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class SyncUrlResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("url", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Url { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class PaginatedAssetResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("pagination", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Pagination Pagination { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("results", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<AssetResponse> Results { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("root", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Root { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
        
        [Newtonsoft.Json.JsonExtensionDataAttribute]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public enum AssetResponseOperation
    {
        [System.Runtime.Serialization.EnumMember(Value = @"INSERT")]
        INSERT = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"MODIFY")]
        MODIFY = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"REMOVE")]
        REMOVE = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public enum AttributeRequestOperation
    {
        [System.Runtime.Serialization.EnumMember(Value = @"INSERT")]
        INSERT = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"MODIFY")]
        MODIFY = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"REMOVE")]
        REMOVE = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public enum BinaryUploadRequestItemType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"single")]
        Single = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"pack")]
        Pack = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"BINARY")]
        BINARY = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public enum CreateExchangeRequestType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"autodesk.fdx:space.exchangecontainer-1.0.0")]
        Autodesk_fdxSpace_exchangecontainer1_0_0 = 0,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public enum FulfillmentRequestExecutionOrder
    {
        [System.Runtime.Serialization.EnumMember(Value = @"REMOVE_FIRST")]
        REMOVE_FIRST = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"INSERT_FIRST")]
        INSERT_FIRST = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"AT_ONCE")]
        AtOnce = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"DEFERRED")]
        Deferred = 3,
    }

}

#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 472
#pragma warning restore 114
#pragma warning restore 108
#pragma warning restore 3016
#pragma warning restore 8603
