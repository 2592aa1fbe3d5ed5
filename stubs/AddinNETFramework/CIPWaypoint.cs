// Stands in for AddinNETFramework's CIP telemetry (CIPWaypoint, CIPState), through which an add-in reports
// usage to Inventor's Customer Involvement Program. The stand-in appends each waypoint as one JSON line
// ({ "time", "waypoint", "version", "attributes" }) to LogFile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace AddinNETFramework
{
    /// <summary>The attributes of a waypoint; names lacking the prefix get it.</summary>
    public class CIPState
    {
        public CIPState(string prefix, Dictionary<string, string> attributes)
        {
            string namePrefix = prefix ?? string.Empty;
            Attributes = (attributes ?? new Dictionary<string, string>())
                .ToDictionary(pair => pair.Key.StartsWith(namePrefix, StringComparison.Ordinal) ? pair.Key : namePrefix + pair.Key, pair => pair.Value);
        }

        public IReadOnlyDictionary<string, string> Attributes { get; }
    }

    public class CIPWaypoint
    {
        private static readonly object Locker = new object();

        /// <summary>Where waypoints go: %TEMP%/AddinNETFramework/cip.log.</summary>
        public static string LogFile { get; } = Path.Combine(Path.GetTempPath(), "AddinNETFramework", "cip.log");

        public CIPState State { get; set; }
        public string Waypoint { get; set; }

        public void SendCIP(Inventor.Application application)
        {
            if (string.IsNullOrEmpty(Waypoint))
            {
                throw new InvalidOperationException("A CIP waypoint needs a name.");
            }
            var entry = new JObject
            {
                ["time"] = DateTime.UtcNow.ToString("o"),
                ["waypoint"] = Waypoint,
                ["version"] = application?.SoftwareVersion?.DisplayVersion,
                ["attributes"] = new JObject((State?.Attributes ?? new Dictionary<string, string>()).Select(pair => new JProperty(pair.Key, pair.Value)))
            };
            lock (Locker)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(LogFile)));
                File.AppendAllText(LogFile, entry.ToString(Newtonsoft.Json.Formatting.None) + Environment.NewLine);
            }
        }
    }
}
