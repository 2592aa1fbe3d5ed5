using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters;

/// <summary>
/// Converts parameter values between their typed wire form and CLR values. A 64-bit integer travels
/// as a pair of 32-bit integers, not as a single number.
/// </summary>
internal class DynamicDataTypeConverter : Converter
{
    public DynamicDataTypeConverter(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// Parses the provided value of the JValue as the provided data type.
    /// </summary>
    /// <param name="type">The type to be parsed to.</param>
    /// <param name="value">The value to be parsed.</param>
    /// <returns>The value of the <paramref name="value"/> as the provided data type.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown in the instance where the provided data type is not in the switch statement.</exception>
    public object ParseParameterValue(string type, JValue value)
    {
        // The type name is matched case-insensitively. Both "uint8" and "uint16" come back as
        // ushort. "int64" is not accepted here because it arrives as an array. Any unlisted name
        // throws.
        return type.ToLower() switch
        {
            "int32" => value.Value<int>(),
            "uint32" => value.Value<uint>(),
            "uint8" or "uint16" => value.Value<ushort>(),
            "float32" => value.Value<float>(),
            "float64" => value.Value<double>(),
            "bool" => value.Value<bool>(),
            "string" => value.Value<string>(),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// Parses the provided value of the JValue as the provided data type.
    /// </summary>
    /// <param name="type">The type to be parsed to.</param>
    /// <param name="value">The value to be parsed.</param>
    /// <param name="isListType"></param>
    /// <returns>The value of the <paramref name="value"/> as the provided data type.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown in the instance where the provided data type is not in the switch statement.</exception>
    public object ParseParameterValue(string type, JArray value, bool isListType = false)
    {
        switch (type.ToLower())
        {
            // Index 0 holds the low 32 bits and index 1 the high 32 bits, the same layout the
            // dynamic overload writes.
            case "int64":
                //Int64 is read from JArray (e.g. [0,0])
                var int64Bits = value.ToObject<int[]>();
                // Example: [-1, 0] gives 0x00000000FFFFFFFF = 4294967295, and [0, 1] gives
                // 4294967296. OR-ing the sign-extended -1 instead would yield -1.
                return ((long)int64Bits[1] << 32) |
                        (uint)int64Bits[0]; //low bits are signed, cast to uint32
            case "array<float32>":
                var float32 = value.ToObject<float[]>();
                // With isListType the caller gets a List<T> instead of a T[], so the runtime type
                // of the result depends on this flag.
                if (isListType)
                {
                    return float32.ToList();
                }
                return float32;
            case "array<float64>":
               var float64 = value.ToObject<double[]>();
               if (isListType)
                {
                    return float64.ToList();
                }
               return float64;
            case "array<string>":
                var stringArray = value.ToObject<string[]>();
                if (isListType)
                {
                    return stringArray.ToList();
                }
                return stringArray;
            case "array<bool>":
                var boolType = value.ToObject<bool[]>();
                if (isListType)
                {
                    return boolType.ToList();
                }
                return boolType;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Converts a parameterValue to the data type specified by the <paramref name="type"/>.
    /// </summary
    /// <param name="type">The type to read the parameterValue as.</param>
    /// <param name="parameterValue">The value to be read as the given data type, represented as an object.</param>
    /// <exception cref="ArgumentOutOfRangeException">Thrown where the given parameter value is of an unrecognised type.</exception>
    public object ParseParameterValue(string type, dynamic parameterValue)
    {
        // Only "int64" is converted. It is split into [low, high] so the JArray overload reads it
        // back unchanged. Example: 4294967295 becomes [-1, 0] and -1 becomes [-1, -1].
        if (type.ToLower() == "int64")
        {
            var int64Bits = new int[2];

            // Assigning the dynamic to long is bound at run time and throws if the value has no
            // conversion to long.
            long int64Value = parameterValue;

            //Int64 parameters are stored in two int32's
            int low = (int)(int64Value & 0xFFFFFFFFL);
            // The arithmetic shift keeps the sign, so a negative value gives a negative high word.
            int high = (int)(int64Value >> 32);

            int64Bits[0] = low;
            int64Bits[1] = high;

            return JArray.FromObject(int64Bits);
        }

        // Every other type is returned as the same object, without conversion or validation.
        return parameterValue;
    }
}
