/*
 * Process-wide static state shared by every caller. This includes the exchanges that
 * AttributeManager writes into documents, lists of updated elements, modified exchanges and open
 * documents, a save counter, a view name and a GUID. The static constructor starts the lists
 * empty, GUID empty and the counter at zero.
 */
using System.Collections.Generic;

namespace Inventor24CADUtility.Models
{
    public static class ExchangeAttribute
    {
        public static List<ExchangeStoreItem> Exchanges { get; set; }
        public static List<int> UpdatedElements { get; set; }
        public static List<string> ModifiedExchanges { get; set; }

        public static List<object> OpenDocuments { get; set; }
        public static int FileSaveCounter { get; set; }
        public static string ViewName { get; set; }
        public static string GUID { get; set; }
        static ExchangeAttribute()
        {
            Exchanges = new List<ExchangeStoreItem>();
            UpdatedElements = new List<int>();
            ModifiedExchanges = new List<string>();
            OpenDocuments = new List<object>();
            GUID = string.Empty;
            FileSaveCounter = 0;
        }
    }
}
