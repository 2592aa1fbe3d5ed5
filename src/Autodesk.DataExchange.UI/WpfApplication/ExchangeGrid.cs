/*
 * Wraps a DataExchange identifier (exchange and collection IDs) with a checkbox flag for a
 * bindable grid row. The ID properties read and write through to that identifier, and only
 * IsChecked raises PropertyChanged.
 */
using Autodesk.DataExchange.Core.Models;
using System.ComponentModel;

namespace WpfApplication
{
    internal class ExchangeGrid : INotifyPropertyChanged
    {
        private readonly DataExchange exchangeIdentifier;
        public ExchangeGrid(string exchangeID, string collectionID)
        {
            if (exchangeIdentifier is null)
            {
                exchangeIdentifier = new DataExchange() { ExchangeID = exchangeID, CollectionID = collectionID };
            }
        }

        public ExchangeGrid(DataExchange exchangeIdentifier)
        {
            // The given instance is kept by reference, so ID edits here show in the caller's
            // object; a null argument makes the ID getters throw.
            this.exchangeIdentifier = exchangeIdentifier;
        }

        public string ExchangeID
        {
            get => exchangeIdentifier.ExchangeID;
            set => exchangeIdentifier.ExchangeID = value;
        }

        public string CollectionID
        {
            get => exchangeIdentifier.CollectionID;
            set => exchangeIdentifier.CollectionID = value;
        }

        private bool bischecked;
        public bool IsChecked
        {
            get => bischecked;
            set
            {
                // The event fires on every assignment, even when the value is unchanged.
                bischecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
