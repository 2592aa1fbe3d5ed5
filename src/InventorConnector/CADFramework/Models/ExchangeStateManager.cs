using Newtonsoft.Json;

namespace InventorConnector.CADFramework.Models
{
    /// <summary>
    /// Thread-safe singleton for managing exchange state across Inventor operations.
    /// </summary>
    public sealed class ExchangeStateManager
    {
        #region Singleton Implementation

        /// <summary>
        /// Singleton instance, created once when the type is initialized.
        /// </summary>
        private static readonly ExchangeStateManager _instance = new ExchangeStateManager();

        /// <summary>
        /// Gets the singleton instance of <see cref="ExchangeStateManager"/>.
        /// </summary>
        public static ExchangeStateManager Instance => _instance;

        /// <summary>
        /// Synchronization object for thread-safe operations.
        /// </summary>
        public object SyncRoot { get; } = new object();

        /// <summary>
        /// Private constructor to prevent direct instantiation.
        /// </summary>
        private ExchangeStateManager()
        {
            // Reset runs here so the lists are never null once the instance exists.
            Reset();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the exchange items collection.
        /// </summary>
        public List<ExchangeStoreItem> Exchanges { get; private set; }

        /// <summary>
        /// Gets the updated elements index list.
        /// </summary>
        public List<int> UpdatedElements { get; private set; }

        /// <summary>
        /// Gets the modified exchange identifiers.
        /// </summary>
        public List<string> ModifiedExchanges { get; private set; }

        /// <summary>
        /// Gets the list of open documents.
        /// </summary>
        public List<object> OpenDocuments { get; private set; }

        /// <summary>
        /// Gets or sets the file save counter.
        /// </summary>
        public int FileSaveCounter { get; set; }

        /// <summary>
        /// Gets or sets the current view name.
        /// </summary>
        public string ViewName { get; set; }

        /// <summary>
        /// Gets or sets the current GUID.
        /// </summary>
        public string GUID { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears all exchange items in a thread-safe manner.
        /// </summary>
        public void ClearExchanges()
        {
            lock (SyncRoot)
            {
                // The list is cleared in place, so references already taken from Exchanges see it
                // empty. Reset instead swaps in new lists, and old references keep their contents.
                Exchanges.Clear();
            }
        }

        /// <summary>
        /// Resets all state to initial values.
        /// </summary>
        public void Reset()
        {
            // The lock covers only this method and ClearExchanges. The lists are handed out
            // directly, so code that reads or changes them must lock SyncRoot itself.
            lock (SyncRoot)
            {
                Exchanges = new List<ExchangeStoreItem>();
                UpdatedElements = new List<int>();
                ModifiedExchanges = new List<string>();
                OpenDocuments = new List<object>();
                FileSaveCounter = 0;
                // These are reset to empty rather than null.
                GUID = string.Empty;
                ViewName = string.Empty;
            }
        }

        #endregion
    }
}
