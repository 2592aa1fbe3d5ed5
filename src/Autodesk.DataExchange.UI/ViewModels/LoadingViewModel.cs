using System;

namespace Autodesk.DataExchange.UI.ViewModels
{
    /// <summary>
    /// Loading View Model for the Data Exchange Library
    /// This enables the loading feature from extensions of the library
    /// </summary>
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://developer.docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public class LoadingViewModel
    {
        private bool isLoading;
        private string progressMessage;

        /// <summary>
        /// To get and set if loading is on
        /// </summary>
        public bool IsLoading
        {
            get => isLoading;
            set => isLoading = value;
        }

        /// <summary>
        /// To get and set a message to show on progress bar
        /// </summary>
        public string ProgressMessage
        {
            get => progressMessage;
            set => progressMessage = value;
        }
       
        /// <summary>
        /// public constructor - LoadingViewModel
        /// </summary>
        /// <param name="isLoading">if loading is on</param>
        /// <param name="message">Message to show on progress bar</param>
        public LoadingViewModel(bool isLoading, string message)
        {
            // The constructor writes the fields directly and applies no validation; a null message
            // is stored as given.
            this.isLoading = isLoading;
            this.progressMessage = message;
        }       
    }
}
