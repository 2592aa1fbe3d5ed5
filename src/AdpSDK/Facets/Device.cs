using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// Device class conforms to device schema
    /// 
    /// This class is used to define an ADP object for device information.
    /// 
    /// </summary>
    public class Device : Base
    {
        /// <summary>
        /// Unique registered device alias
        /// </summary>
        public string DeviceName
        { 
            // The key string, not the C# property name, is what goes into Data. Renaming the
            // property leaves stored data alone, but editing the key means old and new data no
            // longer meet. Every property in this file follows the same pattern.
            get => (string)Data!["device_name"]!;
            // The setter stores the value as given, with no trimming or validation. A null
            // assigned here is stored as null.
            set { Data!["device_name"] = value;}
        }

        /// <summary>
        /// Computer name. Sent over in cleartext.
        /// </summary>
        public string DeviceDesc
        {
            // The getter casts the stored value directly and has no fallback. The ! only silences
            // nullable warnings and adds no runtime check.
            get => (string)Data!["device_desc"]!;
            set { Data!["device_desc"] = value;}
        }

        /// <summary>
        /// OS this device is running; windows, macos, linux. macOS should always exist for apple hardware.
        /// </summary>
        public string DeviceOsName
        {
            get => (string)Data!["device_os_name"]!;
            set { Data!["device_os_name"] = value;}
        }

        /// <summary>
        /// OS build version this device is running; i.e Windows - 10 classic OR 11 simple; Linux - stretch; Mac - OS-X
        /// </summary>
        public string DeviceOsVersion
        {
            get => (string)Data!["device_os_version"]!;
            set { Data!["device_os_version"] = value;}
        }

        /// <summary>
        /// OS type of the OS name; i.e. windows, OSX 10.13.1, Ubuntu, Mint.
        /// </summary>
        public string DeviceOsType
        {
            get => (string)Data!["device_os_type"]!;
            set { Data!["device_os_type"] = value;}
        }

        /// <summary>
        /// OS vendor; major release number.The numeric portion of released software.
        /// </summary>
        public string DeviceOsVendor
        {
            get => (string)Data!["device_os_vendor"]!;
            set { Data!["device_os_vendor"] = value;}
        }

        /// <summary>
        /// OS language locale used by a device.
        /// </summary>
        public string DeviceOsLocale
        {
            get => (string)Data!["device_os_locale"]!;
            set { Data!["device_os_locale"] = value;}
        }

        /// <summary>
        /// OS video interface used by the device; xfree86, wayland, cocoa, etc.
        /// </summary>
        public string DeviceOsVideo
        {
            get => (string)Data!["device_os_video"]!;
            set { Data!["device_os_video"] = value;}
        }

        /// <summary>
        /// Hardware vendor. Many names previously begin this string (i.e. Hewlett-Packard, HPe, or just HP)
        /// </summary>
        public string DeviceHwVendor
        {
            get => (string)Data!["device_hw_vendor"]!;
            set { Data!["device_hw_vendor"] = value;}
        }

        /// <summary>
        /// Hardware model or SKU. For example 2018 MacbookPro13,2 sku; B09XS7JWHH, 840 G1 model.
        /// </summary>
        public string DeviceHwModel
        {
            get => (string)Data!["device_hw_model"]!;
            set { Data!["device_hw_model"] = value;}
        }

        /// <summary>
        /// Hardware processor ; cpu, GPU, apu, gpgpu
        /// </summary>
        public string DeviceHwProc
        {
            get => (string)Data!["device_hw_proc"]!;
            set { Data!["device_hw_proc"] = value;}
        }

        /// <summary>
        /// Memory available to hardware device. Could be RAM or other mass storage. Units are not normalized. 1GiB, 8GB RAM
        /// </summary>
        public string DeviceHwRam
        {
            // Kept as free text, so values like "1GiB" and "8GB RAM" are not comparable as
            // numbers.
            get => (string)Data!["device_hw_ram"]!;
            set { Data!["device_hw_ram"] = value;}
        }

        /// <summary>
        /// Hardware graphics over which graphics are output. CPU, GeForce, Intergrated
        /// </summary>
        public string DeviceHwVideo
        {
            get => (string)Data!["device_hw_video"]!;
            set { Data!["device_hw_video"] = value;}
        }

        /// <summary>
        /// Whether this device is a desktop, tablet, laptop, etc.
        /// </summary>
        public string DeviceHwForm
        {
            get => (string)Data!["device_hw_form"]!;
            set { Data!["device_hw_form"] = value;}
        }

        /// <summary>
        /// Display area in pixels including sruface area. For example; 4672x1050x64 means the user's screen resolution was 4672 pixesl by 1050 pixels with four channel RGBA at 64bits.
        /// </summary>
        public string DeviceHwDisplay
        {
            // Kept as one string such as "4672x1050x64". Nothing here splits it into width, height
            // and depth.
            get => (string)Data!["device_hw_display"]!;
            set { Data!["device_hw_display"] = value;}
        }

        /// <summary>
        /// Devices with which the user's system can interface. For example mouse, keyboard, etc.
        /// </summary>
        public List<string> DeviceHwInput
        {
            // The getter expects the stored value to be a List<string>. Values stored under this
            // key in any other form will not cast.
            get => (List<string>)Data!["device_hw_input"]!;
            set { Data!["device_hw_input"] = value;}
        }

        /// <summary>
        /// Size of the disk storage. Usually measured in GiB or MB. For example 180GB SSD
        /// </summary>
        public string DeviceHwStorage
        {
            get => (string)Data!["device_hw_storage"]!;
            set { Data!["device_hw_storage"] = value;}
        }

        /// <summary>
        /// Network device carrier; for example 5G, which stands for cellular 5th gen
        /// </summary>
        public string DeviceCarrier
        {
            get => (string)Data!["device_carrier"]!;
            set { Data!["device_carrier"] = value;}
        }

        /// <summary>
        /// Device meta contains key-value pairs. For example, key is the name of the Composite Data component; "browser", and value is that component's version.
        /// </summary>
        /// <param name="key">Name of the Composite Property component</param>
        /// <param name="value">Version of the Composite Property component</param>
        public void SetDeviceMeta(string key,string? value = null)
        {
            // Omitting value passes null on to SetMapKeyValue. The "device_meta" key must match
            // the one GetDeviceMeta reads.
            SetMapKeyValue("device_meta", key, value);
        }
        /// <summary>
        /// Device meta contains key-value pairs. For example, key is the name of the Composite Data component; "browser", and this function returns that component's version.
        /// </summary>
        /// <param name="key">Name of the Composite Property component</param>
        /// <returns>The Value (or version) corresponding to the Key's (i.e. browser's) version.</returns>
        public string GetDeviceMeta(string key)
        {
            // Reads the same "device_meta" map that SetDeviceMeta writes, so the two key strings
            // must stay identical.
            return GetMapKeyValue("device_meta", key);
        }

        /// <summary>
        /// All accessors use Data!, which assumes Data is non-null by the time they run.
        /// </summary>
        public Device() : base(null)
        {

        }
    }
}
