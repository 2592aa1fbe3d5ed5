// Stand-in for LaunchDarkly.Sdk.Client.Configuration and ConfigurationBuilder (LaunchDarkly client SDK): the mobile key a client starts with.
namespace LaunchDarkly.Sdk.Client
{
    public sealed class Configuration
    {
        private Configuration(string mobileKey) => MobileKey = mobileKey;

        internal string MobileKey { get; }

        public static Configuration Default(string mobileKey, ConfigurationBuilder.AutoEnvAttributes autoEnvAttributes) =>
            new Configuration(mobileKey);
    }

    public static class ConfigurationBuilder
    {
        public enum AutoEnvAttributes
        {
            Enabled,
        }
    }
}
