using System.Collections.Generic;
using System.Linq;

namespace Autodesk.DataExchange.Metrics.SkippedElements
{
    /// <summary>
    /// A node of the skipped element tree: the root holds Level0 nodes, which hold Level1 nodes, which hold the elements.
    /// </summary>
    internal class SkippedElementNode
    {
        public string Name { get; }

        public SortedDictionary<string, SkippedElementNode> Children { get; } = new SortedDictionary<string, SkippedElementNode>();

        public List<SkippedElement> Elements { get; } = new List<SkippedElement>();

        public int Count => Elements.Count + Children.Values.Sum(child => child.Count);

        public SkippedElementNode(string name)
        {
            Name = name;
        }

        public SkippedElementNode GetOrAddChild(string name)
        {
            if (!Children.TryGetValue(name, out var child))
            {
                child = new SkippedElementNode(name);
                Children.Add(name, child);
            }
            return child;
        }

        /// <summary>
        /// The tree as Level0 -> Level1 -> element names.
        /// </summary>
        public Dictionary<string, Dictionary<string, List<string>>> ToLegacyDictionary()
        {
            return Children.ToDictionary(
                level0 => level0.Key,
                level0 => level0.Value.Children.ToDictionary(
                    level1 => level1.Key,
                    level1 => level1.Value.Elements.Select(e => e.Element).ToList()));
        }
    }

    internal static class SkippedElementTree
    {
        private const string Other = "Other";

        /// <summary>
        /// Groups the skipped elements by Level0, then Level1.
        /// </summary>
        public static SkippedElementNode Build(List<SkippedElement> skippedElements)
        {
            var root = new SkippedElementNode("SkippedElements");
            foreach (var skippedElement in skippedElements)
            {
                var level0 = string.IsNullOrEmpty(skippedElement.Level0) ? Other : skippedElement.Level0;
                var level1 = string.IsNullOrEmpty(skippedElement.Level1) ? Other : skippedElement.Level1;
                root.GetOrAddChild(level0).GetOrAddChild(level1).Elements.Add(skippedElement);
            }
            return root;
        }
    }
}
