using System.Text.Json;

namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// Search class conforms to search shema
    /// This class is used to define an ADP object for the Search facet.
    /// </summary>
    public class Search : Base
    {
        public string SearchKeyword
        {
            // Keys are the search schema field names, so renaming a key changes what is sent, not
            // just the C# property. The getter casts the stored value as it stands.
            get => (string)Data!["search_keywords"]!;
            set => Data!["search_keywords"] = value;
        }

        /// <summary>
        /// The number of suggestions returned from the keywords
        /// </summary>
        public int SearchResultCount
        {
            // The getter casts straight to int, so the key must already hold an integer before it
            // is read.
            get => (int)Data!["search_result_count"]!;
            set => Data!["search_result_count"] = value;
        }

        /// <summary>
        /// Locale="en-US"--Same form as product_locale; "de-DE", "da-DK", "es-ES", "fr-FR", "fi-FI", "it-IT", "ja-JP", "ko-KR", "nl-NL","no-NO", "pt-BR", "ru-RU", "zh-CN", "zh-TW"
        /// </summary>
        public string SearchLocale
        {
            get => (string)Data!["search_locale"]!;
            set => Data!["search_locale"] = value;
        }

        /// <summary>
        /// All fields start unset and are filled only through the property setters.
        /// </summary>
        public Search() : base(null)
        {

        }
    }
}
