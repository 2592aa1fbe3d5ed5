/*
 * Wraps a schema matrix object: the public constructor builds the identity, the internal one wraps
 * a given schema matrix.
 */
namespace Autodesk.DataExchange.Models.Math
{
    /// <summary>
    /// 4x4 matrix of a <see cref="Components.Transformation"/>.
    /// </summary>
    public class Matrix4d
    {
        /// <summary>
        /// Holds sixteen elements; the identity default puts ones at indices 0, 5, 10 and 15.
        /// </summary>
        internal SchemaObjects.Math.Matrix4d matrix4dSchema;

        /// <summary>
        /// Creates the identity matrix.
        /// </summary>
        public Matrix4d() : this(new SchemaObjects.Math.Matrix4d
        {
            Elements = new double[] { 1, 0, 0, 0,
                                      0, 1, 0, 0,
                                      0, 0, 1, 0,
                                      0, 0, 0, 1 }
        })
        {
        }

        internal Matrix4d(SchemaObjects.Math.Matrix4d matrix4dSchema)
        {
            this.matrix4dSchema = matrix4dSchema;
        }
    }
}
