// Stand-in for LaunchDarkly.Sdk.Context and ContextBuilder (LaunchDarkly client SDK): the evaluation context FeatureFlagManager builds.
// LdClient.Init does not read it, so the builder keeps nothing.
namespace LaunchDarkly.Sdk
{
    public sealed class Context
    {
        internal Context()
        {
        }

        /// <summary>
        /// The key is dropped in this stub, while the SDK's builder keeps it as the context key.
        /// </summary>
        public static ContextBuilder Builder(string key) => new ContextBuilder();
    }

    public sealed class ContextBuilder
    {
        internal ContextBuilder()
        {
        }

        public ContextBuilder Kind(string kind) => this;

        public ContextBuilder Set(string attributeName, string value) => this;

        public Context Build() => new Context();
    }
}
