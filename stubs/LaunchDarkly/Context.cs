// Stand-in for LaunchDarkly.Sdk.Context and ContextBuilder (LaunchDarkly client SDK): the evaluation context FeatureFlagManager builds.
using System.Collections.Generic;

namespace LaunchDarkly.Sdk
{
    public sealed class Context
    {
        internal Context(string key, string kind, IReadOnlyDictionary<string, string> attributes)
        {
            Key = key;
            Kind = kind;
            Attributes = attributes;
        }

        internal string Key { get; }

        internal string Kind { get; }

        internal IReadOnlyDictionary<string, string> Attributes { get; }

        public static ContextBuilder Builder(string key) => new ContextBuilder(key);
    }

    public sealed class ContextBuilder
    {
        private readonly string key;
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        private string kind = "user";

        internal ContextBuilder(string key) => this.key = key;

        public ContextBuilder Kind(string kind)
        {
            this.kind = kind;
            return this;
        }

        public ContextBuilder Set(string attributeName, string value)
        {
            attributes[attributeName] = value;
            return this;
        }

        public Context Build() => new Context(key, kind, new Dictionary<string, string>(attributes));
    }
}
