namespace Autodesk.DataExchange.SchemaObjects.Components
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='ColorRGBA']/*" />
    internal class ColorRGBA
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyColorRGBARed']/*" />
        public ushort Red { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyColorRGBABlue']/*" />
        public ushort Blue { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyColorRGBAGreen']/*" />
        public ushort Green { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyColorRGBAAlpha']/*" />
        public ushort Alpha { get; set; } = 255;
    }
}
