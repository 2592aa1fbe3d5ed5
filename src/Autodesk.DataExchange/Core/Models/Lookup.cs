#region Namespaces
#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// A class that acts as a lookup for the Data Connector UI.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Lookup<T>:Notifiable
    {
        #region Private Member Declarations
        private T identifier;
        private string description;
        private bool isSelected;
        #endregion

        #region Constructor
        /// <summary>
        /// A constructor to initialize a new Lookup instance.
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="description"></param>
        public Lookup(T identifier, string description)
        {
            // The constructor assigns through the setters, so PropertyChanged fires during
            // construction, before any handler can be attached.
            Identifier = identifier;
            Description = description;
        }
        #endregion

        #region Public Member Properties
        /// <summary>
        /// Gets the identifier for this lookup instance.
        /// </summary>
        public T Identifier
        {
            get
            {
                return identifier;
            }
            set
            {
                // Every assignment raises PropertyChanged, even when the value is unchanged.
                // Listeners must tolerate repeated notifications.
                identifier = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the description for this lookup instance.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                // CallerMemberName in OnPropertyChanged supplies "Description", so renaming the
                // property renames the event argument too.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets a property indicating if this instance has been selected or not.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                OnPropertyChanged();
            }
        }
        #endregion
    }

}
