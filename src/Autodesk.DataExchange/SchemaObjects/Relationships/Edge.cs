using System;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.SchemaObjects.Relationships
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='Edge']/*" />
    internal class Edge
    {
        #region Properties

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='PropertyId']/*" />
        [JsonProperty]
        private String P_Id { get; set; }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='PropertyId']/*" />
        public String Id { get { return P_Id; } }
        #endregion Properties

        #region Methods
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='PropertySetId']/*" />
        internal void SetId(String id)
        {
            // Id is read-only to callers, so this is the only way to set P_Id. Newtonsoft.Json
            // still reads and writes P_Id through the JsonProperty attribute even though it is
            // private.
            this.P_Id = id;
        }
        #endregion Methods

        /// <summary>
        /// Start node of the relationship
        /// </summary>
        internal String FromId { get; set; }

        /// <summary>
        /// End node of the relationship
        /// </summary>
        internal String ToId { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='EdgeDefaultConstructor']/*" />
        public Edge()
        {
        }
    }
}
