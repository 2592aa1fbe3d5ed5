using System;
using System.Text.Json;

namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// Geo class conforms to geo schema.  
    /// 
    ///  This class is used to define an ADP object for geographic properties.
    /// </summary>
    public class Geo : Base
    {
        /// <summary>
        /// Geographic perperty of an ADP Object in IP form. Example: 203.0.113.7
        /// </summary>
        public string GeoIp
        {
            // Stored as text, so both IPv4 and IPv6 forms fit. The address is not parsed.
            get => (string)Data!["geo_ip"]!;
            set => Data!["geo_ip"] = value;
        }

        /// <summary>
        /// Geographical property of an ADP Object in longitude. Range: -180 <= Longiture <= 180
        /// </summary>
        public double GeoLon
        {
            // The getter casts to double directly. The setter stores any double, and the -180..180
            // range is not checked here.
            get => (double)Data!["geo_lon"]!;
            set => Data!["geo_lon"] = value;
        }

        /// <summary>
        /// Geographical property of an ADP Object in latitude. Range: -90 <= Latitude <= 90
        /// </summary>
        public double GeoLat
        {
            // As with GeoLon, the -90..90 range is documented but not enforced by the setter.
            get => (double)Data!["geo_lat"]!;
            set => Data!["geo_lat"] = value;
        }

        /// <summary>
        /// Geographical property of an ADP Object in country code. Example: /ca/
        /// </summary>
        public string GeoCc
        {
            get => (string)Data!["geo_cc"]!;
            set => Data!["geo_cc"] = value;
        }

        /// <summary>
        /// Geographical property of an ADP Object in zip code. Example: 95054
        /// </summary>
        public string GeoZip
        {
            get => (string)Data!["geo_zip"]!;
            set => Data!["geo_zip"] = value;
        }

        /// <summary>
        /// Geographical property of an ADP Object in state name. Example: CA
        /// </summary>
        public string GeoState
        {
            get => (string)Data!["geo_state"]!;
            set => Data!["geo_state"] = value;
        }

        /// <summary>
        /// Geographical property of an ADP Object in city name. Example: San Jose
        /// </summary>
        public string GeoCity
        {
            get => (string)Data!["geo_city"]!;
            set => Data!["geo_city"] = value;
        }

        /// <summary>
        /// Accessors rely on Data being non-null after this call.
        /// </summary>
        public Geo() : base(null)
        {

        }
    }
}
