namespace Autodesk.DataExchange.OpenAPI
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public enum RelationshipResponseOperation
    {

        [System.Runtime.Serialization.EnumMember(Value = @"INSERT")]
        INSERT = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"MODIFY")]
        MODIFY = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"REMOVE")]
        REMOVE = 2,

    }

}
