/*
 * Outside callers can only read these values because the setters are internal, while JsonProperty
 * still lets Newtonsoft.Json set them.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Core.Models
{
    public class DeletedFolders
    {
        [JsonProperty("folderURN")]
        public string FolderURN { get; internal set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; internal set; }

        [JsonProperty("deletionType")]
        public string DeletionType { get; internal set; }
    }
}
