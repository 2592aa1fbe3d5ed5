/*
 * Relationship map of a search node, where each key is deserialized into its own block. Item,
 * Parent and Tip pair data with links, and Derivatives, Thumbnails and Storage pair data with
 * meta. The rest carry only links. Any key the JSON omits leaves its property null, so each one
 * must be null-checked before it is followed.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ExchangeSearchRelationships
    {
        [JsonProperty("item")]
        public ExchangeSearchItem Item { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        [JsonProperty("refs")]
        public Refs Refs { get; set; }

        [JsonProperty("downloadFormats")]
        public DownloadFormats DownloadFormats { get; set; }

        [JsonProperty("derivatives")]
        public ExchangeSearchDerivatives Derivatives { get; set; }

        [JsonProperty("thumbnails")]
        public ExchangeSearchThumbnails Thumbnails { get; set; }

        [JsonProperty("storage")]
        public ExchangeSearchStorage Storage { get; set; }

        [JsonProperty("tip")]
        public ExchangeSearchTip Tip { get; set; }

        [JsonProperty("versions")]
        public Versions Versions { get; set; }

        [JsonProperty("parent")]
        public ExchangeSearchParent Parent { get; set; }

        [JsonProperty("contents")]
        public Contents Contents { get; set; }
    }
}
