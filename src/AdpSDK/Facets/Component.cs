namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// Component is part of one or more content item and can consist of labels, menu component, button, metrics, etc.
    /// </summary>
    public class Component : Base
    {
        public string ComponentId
        {
            get
            {
                return (string)Data["component_id"];
            }
            set
            {
                Data["component_id"] = value;
            }
        }

        public string ComponentType
        {
            get
            {
                return (string)Data["component_type"];
            }
            set
            {
                Data["component_type"] = value;
            }
        }

        public string ComponentName
        {
            get
            {
                return (string)Data["component_name"];
            }
            set
            {
                Data["component_name"] = value;
            }
        }

        /// <summary>
        /// Set 'component_attributes'' key/value pair.  If value is null, this will remove the key/value
        /// </summary>
        /// <param name="key">The key of the element in the component attributes map</param>
        /// <param name="value">The value associated with the key.  Default to null</param>
        public void SetComponentAttribute(string key, string? value = null)
        {
            SetMapKeyValue("component_attributes", key, value);
        }

        /// <summary>
        /// Reads the 'component_attributes' map. That map is separate from 'component_metrics', so
        /// the same key can hold different values in each.
        /// </summary>
        public string? GetComponentAttribute(string key)
        {
            return GetMapKeyValue("component_attributes", key);
        }

        /// <summary>
        /// Set 'component_metrics'' key/value pair.  If value is null, this will remove the key/value
        /// </summary>
        /// <param name="key">The key of the element in the component metrics map</param>
        /// <param name="value">The value associated with the key.  Default to null</param>
        public void SetComponentMetric(string key, string? value = null)
        {
            SetMapKeyValue("component_metrics", key, value);
        }
        /// <summary>
        /// Metrics are kept as strings in their own map, so callers format numbers themselves, e.g.
        /// passing "42" rather than 42.
        /// </summary>
        public string? GetComponentMetric(string key)
        {
            return GetMapKeyValue("component_metrics", key);
        }
    }
}
