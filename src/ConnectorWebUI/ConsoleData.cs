using Newtonsoft.Json;
using System;

namespace Autodesk.DataExchange.UI.WebUI
{
    /// <summary>
    /// Serialized as integers by default, so reordering members changes the values exchanged with
    /// the other process.
    /// </summary>
    internal enum ActionEnum
    {
        WindowLocation, ///< Window Location.
        ProjectSelection, ///< Project selection data which reterive the selected the project url.
        LoadFilterSnapshot, ///< Load filter criteria and reteriving the filtered exchange Ids for reloading snapshot.
        LoadAdvanceHandler, ///< Load the advance selected exchange ids for reloading snapshot.
        AdvanceLoadExchangeEvent, ///< Update the browser when select exchange from advance load window.
        FolderSelection, ///< Folder Selection to allow the user to pick the folders.
        /// <summary>
        /// PerformLoad and AdvanceLoadSelect are aliases: PerformLoad equals LoadFilterSnapshot (2)
        /// and AdvanceLoadSelect equals LoadAdvanceHandler (3). They cannot be told apart after
        /// serialization.
        /// </summary>
        PerformLoad = LoadFilterSnapshot, ///< Load the exchange picked in the browser (the host's Load).
        AdvanceLoadSelect = LoadAdvanceHandler ///< Advance load of the exchange picked in the browser.
    }

    /// <summary>
    /// Console Input data
    /// </summary>
    class ConsoleData
    {
        /// <summary>
        /// A message without an Action field deserializes as WindowLocation.
        /// </summary>
        public ActionEnum Action { get; set; } = ActionEnum.WindowLocation;
        public double Top { get; set; }
        public double Left { get; set; }
        public string Project { get; set; }
        public string FileURN { get; set; }
        public string EditData { get; set; }
        public string Region { get; set; }
        public string CollectionId { get; set; }
        public string ExchangeId { get; set; }
        public int WindowHandle { get; set; }
        public string SelectedFolders { get; set; }
        /// <summary>
        /// With the default Json.NET settings a non-public setter is not used, so Read leaves these
        /// two unset even though ToString writes them.
        /// </summary>
        public string ProjectType { get; internal set; }
        public string HubId { get; internal set; }

        /// <summary>
        /// Serialize Console Input Data
        /// </summary>
        /// <returns> Serialize ConsoleData data </returns>
        override public String ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Deserialize the Console Input data
        /// </summary>
        /// <param name="data"> ConsoleData Json </param>
        /// <returns> DeSerializated Console data </returns>
        public static ConsoleData Read(String data)
        {
            // Malformed JSON throws, and the JSON literal null returns null.
            return JsonConvert.DeserializeObject<ConsoleData>(data);
        }
    }
}
