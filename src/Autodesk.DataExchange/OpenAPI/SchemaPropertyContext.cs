namespace Autodesk.DataExchange.OpenAPI
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public enum SchemaPropertyContext
    {

        [System.Runtime.Serialization.EnumMember(Value = @"single")]
        Single = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"array")]
        Array = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"map")]
        Map = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"set")]
        Set = 3,

    }

}
