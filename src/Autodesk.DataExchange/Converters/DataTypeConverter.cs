using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters;

internal class DataTypeConverter : Converter
{
    public DataTypeConverter(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// Type names match regardless of case, and uint8 and uint16 are both read as ushort. Any other
    /// type throws ArgumentOutOfRangeException.
    /// </summary>
    private object ParseParameterValue(string type, JValue value)
    {
        return type.ToLower() switch
        {
            "int32" => value.Value<int>(),
            "uint32" => value.Value<uint>(),
            "uint8" or "uint16" => value.Value<ushort>(),
            "float64" => value.Value<double>(),
            "bool" => value.Value<bool>(),
            "string" => value.Value<string>(),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    private object ParseParameterValue(string type, JArray value)
    {
        switch (type.ToLower())
        {
            case "int64":
                //Int64 is read from JArray (e.g. [0,0])
                var int64Bits = value.ToObject<int[]>();
                // Casting the low word to uint stops sign extension from spilling into the high
                // bits. For example, [-1, 0] gives 4294967295, while [-1, -1] gives -1.
                return ((long)int64Bits[1] << 32) |
                        (uint)int64Bits[0]; //low bits are signed, cast to uint32
            case "array<float64>":
                return value.ToObject<double[]>();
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
        if (parameterValue == null)
        {
            return type.ToLower() == "string" ? string.Empty : null;
        }

        if (parameterValue.GetType() == typeof(JValue))
        {
            return ParseParameterValue(type, (JValue)parameterValue);
        }

        if (parameterValue.GetType() == typeof(JArray))
        {
            return ParseParameterValue(type, (JArray)parameterValue);
        }

        if (type.ToLower() == "int64")
        {
            var int64Bits = new int[2];

            // The dynamic conversion throws at runtime if the value cannot be converted implicitly
            // to long.
            long int64Value = parameterValue;

            //Int64 parameters are stored in two int32's
            int low = (int)(int64Value & 0xFFFFFFFFL);
            int high = (int)(int64Value >> 32);

            int64Bits[0] = low;
            int64Bits[1] = high;

            return JArray.FromObject(int64Bits);
        }

        return parameterValue;
    }
}
