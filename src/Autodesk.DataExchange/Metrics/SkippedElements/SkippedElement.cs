using Autodesk.DataExchange.Core.Enums;

namespace Autodesk.DataExchange.Metrics.SkippedElements
{
    /// <summary>
    /// An element that was skipped during a session, with the two levels it belongs to (e.g. category and type).
    /// </summary>
    internal class SkippedElement
    {
        public SkippedElementType Type { get; set; }

        public string Element { get; set; }

        public string Level0 { get; set; }

        public string Level1 { get; set; }

        public SkippedElement(SkippedElementType type, string element, string level0, string level1)
        {
            Type = type;
            Element = element;
            Level0 = level0;
            Level1 = level1;
        }
    }
}
