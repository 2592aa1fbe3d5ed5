/*
 * Base for models that raise PropertyChanged, with subclasses calling OnPropertyChanged from their
 * setters.
 */
#region Namespaces

using System.ComponentModel;
using System.Runtime.CompilerServices;

#endregion

namespace Autodesk.DataExchange.Core
{
    public abstract class Notifiable : INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// Event handler for property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Property Changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName supplies the calling setter's name, and the null-conditional call
            // raises nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
