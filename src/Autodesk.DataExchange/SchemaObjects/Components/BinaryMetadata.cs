using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='BinaryMetadataClass']/*" />
    internal class BinaryMetadata : BaseComponent
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyUploadKey']/*" />
        public string UploadKey { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyContentDisposition']/*" />
        public string ContentDisposition { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyUploadStatus']/*" />
        public string UploadStatus { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyLocation']/*" />
        public string Location { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyType']/*" />
        public string Type { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyContentType']/*" />
        public string ContentType { get; set; }
    }
}
