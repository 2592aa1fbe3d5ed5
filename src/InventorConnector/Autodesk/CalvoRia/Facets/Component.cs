/*
 * Component facet storing id, type and name as component_* keys in the shared event JSON, plus two
 * string maps, component_attributes and component_metrics, handled by Base's map helpers.
 */
namespace Autodesk.CalvoRia.Facets
{
	internal class Component : Base
	{
		public string ComponentId
		{
			get { return (string)Data["component_id"]; }
			set { Data["component_id"] = value; }
		}
		public string ComponentType
		{
			get { return (string)Data["component_type"]; }
			set { Data["component_type"] = value; }
		}
		public string ComponentName
		{
			get { return (string)Data["component_name"]; }
			set { Data["component_name"] = value; }
		}
		/// <summary>
		/// A null value removes the key, and the map is dropped once it is empty.
		/// </summary>
		public void SetComponentAttribute(string key, string value = null)
		{
			SetMapKeyValue("component_attributes", key, value);
		}
		public string GetComponentAttribute(string key)
		{
			return GetMapKeyValue("component_attributes", key);
		}
		public void SetComponentMetric(string key, string value = null)
		{
			SetMapKeyValue("component_metrics", key, value);
		}
		public string GetComponentMetric(string key)
		{
			return GetMapKeyValue("component_metrics", key);
		}
	}
}
