/*
 * Fills a GeometryWrapper for custom binary geometry formats. SetGeometryWrapperData records the
 * format, clears the file extension, builds a CustomGeometry for that format, sets Type to
 * CustomGeometry and stores that object's JSON skeleton in GeometryJson. Only ForgeBimDex is
 * handled; any other format raises UnsupportedException.
 */
using System;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.SchemaObjects.Geometry
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='CustomGeometryWrapper']/*" />
    internal class CustomGeometryWrapper : GeometryWrapper
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='CustomGeometryWrapperConstructor']/*" />
        public CustomGeometryWrapper() : base()
        {
            // Custom geometry has no file extension, so it is set to empty instead of the null the
            // base parameterless constructor leaves.
            fileExtension = "";
        }

        #region Private Methods

        private void SetType(GeometryType geometryType)
        {
            this.Type = geometryType;
        }

        private void SetGeometryJson(CustomGeometry customGeometry)
        {
            this.GeometryJson = customGeometry.ToJSON().ToString();
        }

        private CustomGeometry GetGeometryObjectOfType(GeometryFormat geometryFormat)
        {
            if(geometryFormat == GeometryFormat.ForgeBimDex)
            {
                BimDexBinaryFormat bimDexFormat = new BimDexBinaryFormat();
                // This geometry object only supplies its TypeId to CustomGeometry.ToJSON; it holds
                // no data.
                BimDexBinaryGeometry dummyBinaryGeometryObject = new BimDexBinaryGeometry();
                return new CustomGeometry(bimDexFormat, dummyBinaryGeometryObject);
            }
            else
            {
                // Every format except ForgeBimDex ends here.
                throw new UnsupportedException("Unsupported Geometry Format");
            }
        }
        #endregion Private Methods

        public void SetGeometryWrapperData(GeometryFormat geometryFormat)
        {
            this.GeometryFormat = geometryFormat;
            this.fileExtension = "";

            // GeometryFormat is already assigned above, so when this call throws for an
            // unsupported format, the wrapper keeps the new format while Type and GeometryJson
            // keep their old values.
            CustomGeometry customGeometry = GetGeometryObjectOfType(geometryFormat);
            this.SetType(GeometryType.CustomGeometry);
            this.SetGeometryJson(customGeometry);
        }
    }
}
