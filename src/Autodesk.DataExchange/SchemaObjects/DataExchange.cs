namespace Autodesk.DataExchange.SchemaObjects
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaClass']/*" />
    internal static class Schema
    {
        #region Base
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaBase']/*" />
        public const string Base = "autodesk.design:components.base-1.0.0";

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaColorRGBA']/*" />
        public const string ColorRGBA = "autodesk.design:components.color.rgba-1.0.0";

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaRenderstyleProperty']/*" />
        public const string RenderstyleProperty = "autodesk.design:components.renderstyle.property-1.0.0";

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaBinaryReference']/*" />
        public const string BinaryReference = "autodesk.data:binary.reference.component-1.0.0";

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaReferenceComponent']/*" />
        public const string ReferenceComponent = "autodesk.data:reference.component-1.0.0";

        #region Assets        
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaInstanceAsset']/*" />
        public const string InstanceAsset = "autodesk.design:assets.instance-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaDesignAsset']/*" />
        public const string DesignAsset = "autodesk.design:assets.design-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaRenderStyleAsset']/*" />
        public const string RenderStyleAsset = "autodesk.design:assets.renderstyle-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaGroupAsset']/*" />
        public const string GroupAsset = "autodesk.design:assets.group-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaGeometryAsset']/*" />
        public const string GeometryAsset = "autodesk.design:assets.geometry-1.0.0";
        #endregion

        #region Components
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaBinaryAsset']/*" />
        public const string BinaryAsset = "autodesk.design:assets.binary-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaGeometry']/*" />
        public const string Geometry = "autodesk.design:components.geometry-1.0.0";

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaBRepGeometry']/*" />
        public const string BRepGeometry = "autodesk.design:geometry.brep-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaCurveSetGeometry']/*" />
        public const string CurveSetGeometry = "autodesk.design:geometry.curveset-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaCurveGeometry']/*" />
        public const string CurveGeometry = "autodesk.geometry.curve:curve-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaMeshGeometry']/*" />
        public const string MeshGeometry = "autodesk.design:geometry.tritonmesh-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaGeometryContainer']/*" />
        public const string GeometryContainer = "autodesk.design:geometry.geometrycontainer-1.0.0";

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaGeometryData']/*" />
        public const string GeometryData = "autodesk.design:geometry.geometryData-1.0.0";

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaBimDexBinaryFormat']/*" />
        public const string BimDexBinaryFormat = "autodesk.data:binaryFormat.Bimdex-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaLargePrimitivesBinaryFormat']/*" />
        public const string LargePrimitivesBinaryFormat = "autodesk.data:adskPlatformChangeset-1.0.0";

        //Custom primitives
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaCurveGeometry']/*" />
        public const string Point = "autodesk.design:geometry.point-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaGeometry']/*" />
        public const string Transformation = "autodesk.design:components.transformation-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaUnit']/*" />
        public const string Unit = "autodesk.design:components.unit-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaBinaryMetadata']/*" />
        public const string BinaryMetadata = "autodesk.design:assets.binary.metadata-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaParameter']/*" />
        public const string Parameter = "autodesk.design:components.parameter-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaReferenceNameOnlyParameter']/*" />
        public const string ReferenceNameOnlyParameter = "autodesk.design:components.referenceNameOnlyParameter-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaReferenceParameter']/*" />
        public const string ReferenceParameter = "autodesk.design:components.referenceParameter-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaParameterSet']/*" />
        public const string ParameterSet = "autodesk.design:parameters.parameterset-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaReferenceParameter']/*" />
        public const string ReferenceRelationship = "autodesk.design:relationship.reference-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaParameterSet']/*" />
        public const string ContainmentRelationship = "autodesk.design:relationship.containment-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaModelStructure']/*" />
        public const string Modelstructure = "autodesk.design:components.modelstructure-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaType']/*" />
        public const string Type = "autodesk.design:components.type-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaSubAsset']/*" />
        public const string Subasset = "autodesk.design:components.subasset-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaACCHost']/*" />
        public const string ACCHost = "autodesk.data:exchange.host.acc-1.0.0";
        /// <include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaFDXHostACC']/*" />
        public const string FDXHostACC = "autodesk.fdx:host.acc-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaBIM360Host']/*" />
        public const string BIM360Host = "autodesk.data:exchange.host.bim360-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaSourceDefault']/*" />
        public const string SourceDefault = "autodesk.data:exchange.source.default-1.0.0";
        /// <include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaFDXSourceBase']/*" />
        public const string FDXSourceBase = "autodesk.fdx:source.base-1.0.0";
        /// <include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaFDXSourceACC']/*" />
        public const string FDXACCSource = "autodesk.fdx:source.acc-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaACCSource']/*" />
        public const string ACCSource = "autodesk.data:exchange.source.acc-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaThreeDViewContract']/*" />
        public const string ThreeDViewContract = "autodesk.data:exchange.contract.3dView-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaIFCContract']/*" />
        public const string IFCContract = "autodesk.data:exchange.contract.ifc-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaAECReferenceContract']/*" />
        public const string AECReferenceContract = "autodesk.data:exchange.contract.aecReference-1.0.0";
        /// <include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaRevitViewGeometryContract']/*" />
        public const string RevitViewGeometryContract = "autodesk.fdx:contract.revitViewGeometry-1.0.0";
        /// <include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaOriginalSystemId']/*" />
        public const string OriginalSystemId = "autodesk.design:components.originalSystemId-1.0.0";
        /// <include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaModelInsertionPoints']/*" />
        public const string ModelInsertionPoints = "autodesk.design:components.modelInsertionPoints-1.0.0";
        /// <include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Schema[@name='SchemaCoordinateSystemVector']/*" />
        public static string CoordinateSystemVector = "autodesk.design:components.coordinateSystemVector-1.0.0";

        #endregion
        #endregion
    }
}
