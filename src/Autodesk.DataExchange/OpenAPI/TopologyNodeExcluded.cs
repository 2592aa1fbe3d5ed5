namespace Autodesk.DataExchange.OpenAPI
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public enum TopologyNodeExcluded
    {

        [System.Runtime.Serialization.EnumMember(Value = @"READ_DENIED")]
        READ_DENIED = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"DELETED")]
        DELETED = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"FILTERED")]
        FILTERED = 2,

    }

}
