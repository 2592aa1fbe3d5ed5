using System;
using Autodesk.GeometryPrimitives.Data;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// World coordinate system of the viewable of an exchange: its up, front and north directions.
    /// </summary>
    public class ViewableWorldCoordinates
    {
        /// <summary>
        /// Up direction (default +Z).
        /// </summary>
        public Vector3d UP { get; set; } = new Vector3d(0, 0, 1);

        /// <summary>
        /// Front direction (default -Y).
        /// </summary>
        public Vector3d Front { get; set; } = new Vector3d(0, -1, 0);

        /// <summary>
        /// North direction (default +Y).
        /// </summary>
        public Vector3d North { get; set; } = new Vector3d(0, 1, 0);

        /// <summary>
        /// Checks that the three directions are set.
        /// </summary>
        /// <exception cref="ArgumentNullException">When a direction is null</exception>
        public void Validate()
        {
            if (UP == null)
            {
                throw new ArgumentNullException(nameof(UP));
            }

            if (Front == null)
            {
                throw new ArgumentNullException(nameof(Front));
            }

            if (North == null)
            {
                throw new ArgumentNullException(nameof(North));
            }
        }

        /// <summary>
        /// The view data of the viewable translation: up, front and north directions, three values each.
        /// </summary>
        internal float[] GetViewData()
        {
            // Validating first makes a null direction fail with an ArgumentNullException naming
            // it, rather than a NullReferenceException while reading it.
            Validate();
            // Nine floats in a fixed order: up, front, north, each as X, Y, Z. With the defaults
            // this gives 0,0,1, 0,-1,0, 0,1,0. The doubles are narrowed to float precision.
            return new float[]
            {
                (float)UP.X, (float)UP.Y, (float)UP.Z,
                (float)Front.X, (float)Front.Y, (float)Front.Z,
                (float)North.X, (float)North.Y, (float)North.Z
            };
        }
    }
}
