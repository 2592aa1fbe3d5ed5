/*
 * Device facet describing the machine: OS and hardware fields stored as device_* keys in the JSON
 * shared with Core, a device_meta string map for other details, and DeviceHwInput as a list of
 * strings. Every key starts with "device", so Base.Clear removes the whole facet, meta map
 * included, in one pass.
 */
using System.Collections.Generic;

namespace Autodesk.CalvoRia.Facets
{
	internal class Device : Base
	{
		/// <summary>
		/// Setters write directly into the shared JSON, so values appear in whatever Core.Build
		/// returns.
		/// </summary>
		public string DeviceName
		{
			get { return (string)Data["device_name"]; }
			set { Data["device_name"] = value; }
		}
		public string DeviceDesc
		{
			get { return (string)Data["device_desc"]; }
			set { Data["device_desc"] = value; }
		}
		public string DeviceOsName
		{
			get { return (string)Data["device_os_name"]; }
			set { Data["device_os_name"] = value; }
		}
		public string DeviceOsVersion
		{
			get { return (string)Data["device_os_version"]; }
			set { Data["device_os_version"] = value; }
		}
		public string DeviceOsType
		{
			get { return (string)Data["device_os_type"]; }
			set { Data["device_os_type"] = value; }
		}
		public string DeviceOsVendor
		{
			get { return (string)Data["device_os_vendor"]; }
			set { Data["device_os_vendor"] = value; }
		}
		public string DeviceOsLocale
		{
			get { return (string)Data["device_os_locale"]; }
			set { Data["device_os_locale"] = value; }
		}
		public string DeviceOsVideo
		{
			get { return (string)Data["device_os_video"]; }
			set { Data["device_os_video"] = value; }
		}
		public string DeviceHwVendor
		{
			get { return (string)Data["device_hw_vendor"]; }
			set { Data["device_hw_vendor"] = value; }
		}
		public string DeviceHwModel
		{
			get { return (string)Data["device_hw_model"]; }
			set { Data["device_hw_model"] = value; }
		}
		public string DeviceHwProc
		{
			get { return (string)Data["device_hw_proc"]; }
			set { Data["device_hw_proc"] = value; }
		}
		public string DeviceHwRam
		{
			get { return (string)Data["device_hw_ram"]; }
			set { Data["device_hw_ram"] = value; }
		}
		public string DeviceHwVideo
		{
			get { return (string)Data["device_hw_video"]; }
			set { Data["device_hw_video"] = value; }
		}
		public string DeviceHwForm
		{
			get { return (string)Data["device_hw_form"]; }
			set { Data["device_hw_form"] = value; }
		}
		public string DeviceHwDisplay
		{
			get { return (string)Data["device_hw_display"]; }
			set { Data["device_hw_display"] = value; }
		}
		public List<string> DeviceHwInput
		{
			get { return (List<string>)Data["device_hw_input"]; }
			set { Data["device_hw_input"] = value; }
		}
		public string DeviceHwStorage
		{
			get { return (string)Data["device_hw_storage"]; }
			set { Data["device_hw_storage"] = value; }
		}
		public string DeviceCarrier
		{
			get { return (string)Data["device_carrier"]; }
			set { Data["device_carrier"] = value; }
		}
		/// <summary>
		/// SetDeviceMeta("k", "v") creates device_meta if needed and stores the pair;
		/// SetDeviceMeta("k") removes it and drops device_meta once empty; a null key removes the
		/// whole map.
		/// </summary>
		public void SetDeviceMeta(string key, string value = null)
		{
			SetMapKeyValue("device_meta", key, value);
		}
		/// <summary>
		/// Returns null when device_meta or the key is absent, without creating the map.
		/// </summary>
		public string GetDeviceMeta(string key)
		{
			return GetMapKeyValue("device_meta", key);
		}
	}
}
