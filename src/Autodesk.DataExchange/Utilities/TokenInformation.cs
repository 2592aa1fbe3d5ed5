using System.Collections.Generic;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Utilities
{
    ///<include file="../DataExchangeDocs.xml" path="DataExchange/Schemaobjects/TokenInformation[@name='TokenInformationClass']/*" />
    internal class TokenInformation
	{
        ///<include file="../DataExchangeDocs.xml" path="DataExchange/Schemaobjects/TokenInformation[@name='TokenInformationScope']/*" />
        [JsonProperty("scope")]
        public List<string> Scope { get; set; }

        ///<include file="../DataExchangeDocs.xml" path="DataExchange/Schemaobjects/TokenInformation[@name='TokenInformationClientId']/*" />
        [JsonProperty("client_id")]
        public string ClientId { get; set; }

        ///<include file="../DataExchangeDocs.xml" path="DataExchange/Schemaobjects/TokenInformation[@name='TokenInformationAud']/*" />
        [JsonProperty("aud")]
        public string Aud { get; set; }

        ///<include file="../DataExchangeDocs.xml" path="DataExchange/Schemaobjects/TokenInformation[@name='TokenInformationJTI']/*" />
        [JsonProperty("jti")]
        public string JTI { get; set; }

        ///<include file="../DataExchangeDocs.xml" path="DataExchange/Schemaobjects/TokenInformation[@name='TokenInformationUserId']/*" />
        [JsonProperty("userid")]
        public string UserId { get; set; }

        ///<include file="../DataExchangeDocs.xml" path="DataExchange/Schemaobjects/TokenInformation[@name='TokenInformationExp']/*" />
        [JsonProperty("exp")]
        public int Exp { get; set; }
    }
}
