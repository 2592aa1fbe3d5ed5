/*
 * Relationship map read by HubData, with a wider key set than ExchangeSearchRelationships. Each
 * JSON key fills one property of its own type. A key absent from the payload leaves that property
 * null, so readers must null-check every property they follow.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Relationships
    {
        [JsonProperty("projects")]
        public Projects Projects { get; set; }

        /// <summary>
        /// Hub through Locations, and Parent, Tip, Item, Derivatives, Thumbnails and Storage below,
        /// use their own block types rather than the ExchangeSearch ones. The two relationship maps
        /// are therefore not interchangeable.
        /// </summary>
        [JsonProperty("hub")]
        public Hub Hub { get; set; }

        [JsonProperty("rootFolder")]
        public RootFolder RootFolder { get; set; }

        [JsonProperty("topFolders")]
        public TopFolders TopFolders { get; set; }

        [JsonProperty("issues")]
        public Issues Issues { get; set; }

        [JsonProperty("submittals")]
        public Submittals Submittals { get; set; }

        [JsonProperty("rfis")]
        public Rfis Rfis { get; set; }

        [JsonProperty("markups")]
        public Markups Markups { get; set; }

        [JsonProperty("checklists")]
        public Checklists Checklists { get; set; }

        [JsonProperty("cost")]
        public Cost Cost { get; set; }

        [JsonProperty("locations")]
        public Locations Locations { get; set; }

        /// <summary>
        /// Contents, Refs, Links, Versions and DownloadFormats reuse the same link-only classes as
        /// ExchangeSearchRelationships.
        /// </summary>
        [JsonProperty("contents")]
        public Contents Contents { get; set; }

        [JsonProperty("parent")]
        public Parent Parent { get; set; }

        [JsonProperty("refs")]
        public Refs Refs { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        [JsonProperty("tip")]
        public Tip Tip { get; set; }

        [JsonProperty("versions")]
        public Versions Versions { get; set; }

        [JsonProperty("item")]
        public Item Item { get; set; }

        [JsonProperty("downloadFormats")]
        public DownloadFormats DownloadFormats { get; set; }

        [JsonProperty("derivatives")]
        public Derivatives Derivatives { get; set; }

        [JsonProperty("thumbnails")]
        public Thumbnails Thumbnails { get; set; }

        [JsonProperty("storage")]
        public Storage Storage { get; set; }
    }
}
