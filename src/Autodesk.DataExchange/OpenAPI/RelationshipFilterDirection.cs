namespace Autodesk.DataExchange.OpenAPI
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public enum RelationshipFilterDirection
    {

        [System.Runtime.Serialization.EnumMember(Value = @"OUT")]
        OUT = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"IN")]
        IN = 1,

    }

}
