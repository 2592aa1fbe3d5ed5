// Stand-in for LaunchDarkly.Sdk.Client.LdClient (LaunchDarkly client SDK): takes the flag values of its mobile key from a
// local file instead of the LaunchDarkly service. The file is $LAUNCHDARKLY_FLAGS_FILE, else LaunchDarklyFlags.txt beside
// the program; it has a "[mobile key]" line, then "flag-name = true|false" lines, for each mobile key.
using System;
using System.Collections.Generic;
using System.IO;

namespace LaunchDarkly.Sdk.Client
{
    public sealed class LdClient : IDisposable
    {
        private Dictionary<string, bool> flags;

        private LdClient(Dictionary<string, bool> flags) => this.flags = flags;

        public bool Initialized => flags != null;

        public static LdClient Init(Configuration config, Context context, TimeSpan maxWaitTime)
        {
            string path = Environment.GetEnvironmentVariable("LAUNCHDARKLY_FLAGS_FILE");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LaunchDarklyFlags.txt");
            }

            Dictionary<string, bool> flags = null;
            if (!string.IsNullOrEmpty(config.MobileKey) && File.Exists(path))
            {
                bool inSection = false;
                foreach (string rawLine in File.ReadAllLines(path))
                {
                    string line = rawLine.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        inSection = line.Substring(1, line.Length - 2).Trim() == config.MobileKey;
                        flags = inSection && flags == null ? new Dictionary<string, bool>() : flags;
                    }
                    else if (inSection && line.IndexOf('=') > 0)
                    {
                        string[] parts = line.Split(new[] { '=' }, 2);
                        if (bool.TryParse(parts[1].Trim(), out bool value))
                        {
                            flags[parts[0].Trim()] = value;
                        }
                    }
                }
            }

            return new LdClient(flags);
        }

        public bool BoolVariation(string key, bool defaultValue) =>
            flags != null && flags.TryGetValue(key, out bool value) ? value : defaultValue;

        public void Dispose() => flags = null;
    }
}
