/*
 * Binds the extension data of a folder, holding only its folderType string.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class FolderExtensionData
    {
        [JsonProperty("folderType")]
        public string FolderType { get; set; }
    }
}
