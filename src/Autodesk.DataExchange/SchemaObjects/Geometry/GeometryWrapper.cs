/*
 * Holds a geometry's type, format and JSON text, and derives a file extension from the type. The
 * parameterized constructor either keeps the JSON it is given or builds an empty geometry of the
 * requested type and serializes it through the primitives library's ObjectFactory. SetType infers
 * the type from a geometry instance. GetGeometryObjectOfType goes the other way, parsing
 * GeometryJson into a typed geometry or returning a new empty one. FileExtension is refreshed only
 * by the parameterized constructor and SetType, so assigning Type directly leaves the previous
 * extension in place.
 */
using System;
using Autodesk.DataExchange.Core.Enums;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.SchemaObjects.Geometry
{
    using Geometry = Autodesk.GeometryPrimitives.Data.Geometry;
    using DesignPoint = Autodesk.GeometryPrimitives.Data.DX.DesignPoint;
    using GeometryContainer = Autodesk.GeometryPrimitives.Data.DX.GeometryContainer;
    using BRep = Autodesk.GeometryPrimitives.Data.DX.BRep;
    using Mesh = Autodesk.GeometryPrimitives.Data.DX.Mesh;
    using DesignIO = Autodesk.GeometryPrimitives.IO.Design;
    using ObjectFactory = Autodesk.GeometryPrimitives.IO.JSON.ObjectFactory;

    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='GeometryWrapper']/*" />
    internal class GeometryWrapper
    {
        #region Protected Fields
        /// <summary>
        /// The parameterless constructor leaves this null. Later it is set by
        /// SetInternalFileExtension or by a subclass.
        /// </summary>
        protected string fileExtension;
        #endregion Protected Fields

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='FormatPropertyGeometry']/*" />
        public GeometryFormat GeometryFormat { get; set; }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='PropFileExtension']/*" />
        internal string FileExtension { get { return fileExtension; } }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='TypeProperty']/*" />
        public GeometryType Type { get; set; }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='GeometryJSON']/*" />
        public string GeometryJson { get; set; }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='GeometryWrapperDefaultConstructor']/*" />
        public GeometryWrapper()
        {
        }


        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='GeometryWrapperParameterizedConstructor']/*" />
        public GeometryWrapper(GeometryType type, GeometryFormat format = GeometryFormat.DesignBrep, String geometryJson = "")
        {
            this.Type = type;
            this.GeometryFormat = format;

            // Whitespace-only JSON counts as present here, although GetGeometryObjectOfType treats
            // it as absent.
            if (!string.IsNullOrEmpty(geometryJson))
            {
                // set the provided geometryJson.
                this.GeometryJson = geometryJson;
            }
            else
            {
                // set geometryJson based on the geometry type.
                Geometry geometry = GetGeometryObjectOfType(type);
                // GeometryJson has not been assigned yet when GetGeometryObjectOfType runs just
                // above, so that call returns a fresh empty geometry of the requested type, which
                // is serialized here.
                this.GeometryJson = ObjectFactory.ToIOObject(geometry).ToJSON(false).ToString();
            }
            // Runs last so the extension follows the final Type. For example, Mesh gives ".ttmesh"
            // and Point gives "".
            SetInternalFileExtension();            
        }

        #region Private Methods
        /// <summary>
        /// Checks run in this order, so an object matching more than one type takes the first
        /// match. Anything unrecognised, including null (where every is-check is false), falls back
        /// to BREP.
        /// </summary>
        private GeometryType GetGeometryType(Geometry geometry)
        {
            if (geometry is DesignPoint)
            {
                return GeometryType.Point;
            }
            else if (geometry is GeometryContainer)
            {
                return GeometryType.GeometryContainer;
            }
            else if (geometry is BRep)
            {
                return GeometryType.BREP;
            }
            else if (geometry is Mesh)
            {
                return GeometryType.Mesh;
            }
            else
            {
                return GeometryType.BREP;
            }
        }
        #endregion Private Methods

        #region Internal Methods
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='SetGeometryWrapperType']/*" />
        public void SetType(Geometry geometry)
        {
            // Type and extension change together here, but GeometryJson is left as it was, so it
            // can describe a different type afterwards.
            this.Type = GetGeometryType(geometry);
            SetInternalFileExtension();
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='GetGeometryObjectOfType']/*" />
        public Geometry GetGeometryObjectOfType(GeometryType type)
        {
            // When GeometryJson has non-whitespace content, it is parsed with the reader for the
            // requested type, whatever type the JSON actually holds. Otherwise a new empty
            // geometry of that type is returned.
            switch (type)
            {
                case GeometryType.Point:
                    if (!String.IsNullOrWhiteSpace(GeometryJson))
                    {
                        return new DesignIO.DesignPoint(GeometryJson).Data;
                    }
                    else
                    {
                        return new DesignPoint();
                    }

                // CurveSet shares the container branch, so a curve set is read and built as a
                // GeometryContainer.
                case GeometryType.CurveSet:
                case GeometryType.GeometryContainer:
                    if (!String.IsNullOrWhiteSpace(GeometryJson))
                    {
                        return new DesignIO.GeometryContainer(GeometryJson).Data;
                    }
                    else
                    {
                        return new GeometryContainer();
                    }
                case GeometryType.BREP:
                    if (!string.IsNullOrWhiteSpace(GeometryJson))
                    {
                        return new DesignIO.BRep(GeometryJson).Data;
                    }
                    else
                    {
                        return new BRep();
                    }
                case GeometryType.Mesh:
                    if (!string.IsNullOrWhiteSpace(GeometryJson))
                    {
                        return new DesignIO.Mesh(GeometryJson).Data;
                    }
                    else
                    {
                        return new Mesh();
                    }
                // Types without a case, such as CustomGeometry, return null, and callers must
                // check for it.
                default:
                    return null;
            }
        }
        #endregion Internal Methods

        /// <summary>
        /// BREP maps to ".smb" and Mesh to ".ttmesh". Every other type, including Point,
        /// GeometryContainer and CustomGeometry, gets an empty string.
        /// </summary>
        private void SetInternalFileExtension()
        {
            switch (this.Type)
            {
                case GeometryType.BREP:
                {
                        this.fileExtension = ".smb";
                        break;
                }
                case GeometryType.Mesh:
                {
                        this.fileExtension = ".ttmesh";
                        break;
                }
                default:
                {
                        this.fileExtension = "";
                        break;
                }
            }
        }
    }
}
