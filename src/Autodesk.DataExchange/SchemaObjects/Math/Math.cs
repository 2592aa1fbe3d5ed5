namespace Autodesk.DataExchange.SchemaObjects.Math
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Math[@name='Matrix4d']/*" />
    internal class Matrix4d
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Math[@name='PropElements']/*" />
        public double[] Elements { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Math[@name='Matrix4dDefaultConstructor']/*" />
        public Matrix4d() { }
    }
}
