/*
 * Converts a coordinate system's up, front and north vectors between JSON and a
 * CoordinateSystemVector. Create looks up each of the three top-level fields, logs a warning for
 * any that is absent, and passes each token to GetVector. GetVector unwraps the
 * autodesk.math:vector3d-1.0.0, vector and Float64 layers to read x, y and z. ToJObject writes the
 * same nesting for all three vectors, so its output can be read back by Create.
 */
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.GeometryPrimitives.Data;
using Newtonsoft.Json.Linq;
using System;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    /// <summary>
    /// Converter between Coordinate System and Json
    /// </summary>
    internal class CoordinateSystemVectorConverter : Converter
    {
        /// <summary>
        /// CoordinateSystemVector Constructor
        /// </summary>
        /// <param name="serviceProvider">ServiceProvider instance</param>
        public CoordinateSystemVectorConverter(IServiceProvider serviceProvider) : base(serviceProvider) { }

        /// <summary>
        /// Convert into CoordinateSystemVector.
        /// </summary>
        /// <param name="component">come from widget params "component"</param>
        public CoordinateSystemVector Create(JObject component)
        {
            var upVector = component.SelectToken("upVector");
            // A missing vector is only warned about, not rejected: GetVector returns null for it,
            // so the matching property of the result is left null. Warnings go through the static
            // Logging.logger and are skipped when it is null.
            if (upVector == null)
            {
                Logging.logger?.Warning("The 'upVector' field is missing or null.", "Create");
            }

            var frontVector = component.SelectToken("frontVector");
            if (frontVector == null)
            {
                Logging.logger?.Warning("The 'frontVector' field is missing or null.", "Create");
            }

            var northVector = component.SelectToken("northVector");
            if (northVector == null)
            {
                Logging.logger?.Warning("The 'northVector' field is missing or null.", "Create");
            }

            return new CoordinateSystemVector()
            {
                UpVector = GetVector(upVector),
                FrontVector = GetVector(frontVector),
                NorthVector = GetVector(northVector)
            };
        }

        /// <summary>
        /// Absent input gives null, but a token that is present with the wrong shape throws
        /// ArgumentException. A malformed vector therefore fails the whole Create call instead of
        /// being treated as missing.
        /// </summary>
        private Vector3d? GetVector(JToken vector)
        {
            if (vector == null)
                return null;

            // Both the schema key and its vector child must exist; checking them together gives
            // one error message for either gap.
            if (vector["autodesk.math:vector3d-1.0.0"] == null || vector["autodesk.math:vector3d-1.0.0"]["vector"] == null)
            {
                throw new ArgumentException("Invalid vector structure. Expected 'autodesk.math:vector3d-1.0.0' with 'vector' token.");
            }

            // Expected input shape: {"autodesk.math:vector3d-1.0.0": {"vector": {"Float64": {"x":
            // 0, "y": 0, "z": 1}}}}, which yields Vector3d(0, 0, 1).
            var vect = vector["autodesk.math:vector3d-1.0.0"].SelectToken("vector").SelectToken("Float64");

            if (vect == null)
            {
                throw new ArgumentException("Missing 'Float64' vector component.");
            }

            // Coordinates are read through Value<double>, so integer JSON values such as 1 convert
            // as readily as 1.5.
            var x = vect.SelectToken("x").Value<double>();
            var y = vect.SelectToken("y").Value<double>();
            var z = vect.SelectToken("z").Value<double>();

            return new Vector3d(x, y, z);
        }

        /// <summary>
        /// Change CoordinateSystemVector into JObject
        /// </summary>
        /// <param name="coordinateSystemVector">coordinate system vectors from Design Exchange API</param>
        public JObject ToJObject(CoordinateSystemVector coordinateSystemVector)
        {
            // All three vectors must be set: the ! operators add no null check, so a null argument
            // or a null UpVector, FrontVector or NorthVector throws NullReferenceException here.
            // An object that Create built from JSON lacking a vector therefore cannot be written
            // back.
            return new JObject {
                    {"upVector", new JObject {
                        { "autodesk.math:vector3d-1.0.0", new JObject {
                            {
                                "vector", new JObject {
                                    { 
                                        "Float64", new JObject {
                                            { "x", coordinateSystemVector!.UpVector!.X },
                                            { "y", coordinateSystemVector.UpVector.Y },
                                            { "z", coordinateSystemVector.UpVector.Z },
                                        }
                                    } 
                                }
                            }
                        } }
                    } },
                    { "frontVector", new JObject {
                        { "autodesk.math:vector3d-1.0.0", new JObject {
                            {
                                "vector", new JObject {
                                    {
                                        "Float64", new JObject {
                                            { "x", coordinateSystemVector!.FrontVector!.X },
                                            { "y", coordinateSystemVector.FrontVector.Y },
                                            { "z", coordinateSystemVector.FrontVector.Z },
                                        }
                                    }
                                }
                            }
                        } }
                    } },
                    { "northVector", new JObject {
                        { "autodesk.math:vector3d-1.0.0", new JObject {
                            {
                                "vector", new JObject {
                                    {
                                        "Float64", new JObject {
                                            { "x", coordinateSystemVector!.NorthVector!.X },
                                            { "y", coordinateSystemVector.NorthVector.Y },
                                            { "z", coordinateSystemVector.NorthVector.Z },
                                        }
                                    }
                                }
                            }
                        } }
                    } }
                };
        }
    }
}
