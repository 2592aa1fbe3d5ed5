using Newtonsoft.Json;

namespace Autodesk.DataExchange.UI.ViewModels.Models
{
    /// <summary>
    /// console data model
    /// </summary>
    class ConsoleData
    {
        /// <summary>
        /// action type
        /// </summary>
        public ActionEnum Action { get; set; }
        /// <summary>
        /// window top
        /// </summary>
        public double Top { get; set; }
        /// <summary>
        /// window left
        /// </summary>
        public double Left { get; set; }
        public string Project { get; set; }

        /// <summary>
        /// file urn
        /// </summary>
        public string FileURN { get; set; }
        /// <summary>
        /// extra data if required
        /// </summary>
        public string EditData { get; set; }

        /// <summary>
        /// region
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        /// window handle
        /// </summary>
        public int WindowHandle { get; set; }
        public string CollectionId { get; set; }
        public string ExchangeId { get; set; }
        /// <summary>
        /// selected folders
        /// </summary>
        public string SelectedFolders { get; set; }
        public string HubId { get; set; }
        public string ProjectType { get; set; }
        /// <summary>
        /// this method will convert console data object to json string
        /// </summary>
        public override string ToString()
        {
            // Default settings write Action as its number, not its name, so both sides must agree
            // on the enum values.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// it will read json string and convert it to ConsoleData object
        /// </summary>
        /// <param name="data">data json string</param>
        public ConsoleData Read(string data)
        {
            // Returns a new object and leaves this instance unchanged. Fields missing from the
            // JSON keep their defaults. Malformed JSON throws here instead of returning null.
            return JsonConvert.DeserializeObject<ConsoleData>(data);
        }
    }
}
