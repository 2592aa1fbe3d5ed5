/*
 * Wraps a schema transformation object and exposes its 4×4 matrix, defaulting to the identity so a
 * new instance applies no change.
 */
using Autodesk.DataExchange.Models.Math;
using TransformationSchema = Autodesk.DataExchange.SchemaObjects.Components.Transformation;

namespace Autodesk.DataExchange.Models.Components
{
    public class Transformation
    {
        internal TransformationSchema _transformationSchema { get; set; }
        public Matrix4d Matrix 
        { 
            // Builds a new Matrix4d wrapper around the stored schema matrix on each read.
            get { return new Matrix4d(_transformationSchema.MatrixRepresentation); }
            set { _transformationSchema.MatrixRepresentation = value.matrix4dSchema; }
        }

        #region Constructors

        /// <summary>
        /// Chains to the parameterless constructor first so _transformationSchema exists before the
        /// Matrix setter writes into it; without that the setter would dereference null.
        /// </summary>
        internal Transformation(TransformationSchema transformation) : this()
        {
            this.Matrix = new Matrix4d(transformation.MatrixRepresentation);
        }

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public Transformation()
        {
            _transformationSchema = new TransformationSchema();
            _transformationSchema.MatrixRepresentation = new SchemaObjects.Math.Matrix4d()
            {
                Elements = [1, 0, 0, 0,
                        0, 1, 0, 0,
                        0, 0, 1, 0,
                        0, 0, 0, 1]
            };
        }
        #endregion
    }
}
