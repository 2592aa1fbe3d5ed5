/*
 * Provides a WPF save dialog and the view model behind it. The window only reports a positive
 * result when Save is clicked. The view model keeps the auto-save choice; on save it stores that
 * choice under a key built from the logged-in user's id, then runs the close callback it was
 * given. DelegateCommand connects a WPF command to a typed action and an optional predicate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;

namespace InventorConnector.Views
{
    /// <summary>
    /// Interaction logic for SaveInvDocDialog.xaml
    /// </summary>
    public partial class SaveInvDocDialog : Window
    {
        #region Constructors

        public SaveInvDocDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Setting DialogResult on a window shown with ShowDialog closes it and returns true to the
        /// caller.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        #endregion Private Methods
    }

    internal class SaveInvDocDialogViewModel : Notifiable
    {
        #region Private Fields

        /// <summary>
        /// Appended to a fixed prefix to form the storage key, so each user has a separate
        /// auto-save setting.
        /// </summary>
        private string loggedInUserId = default!;
        private Action? closeWindowAction;
        private bool autoSave;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Must be assigned before OnSave runs with AutoSave on, because OnSave writes to it.
        /// </summary>
        public IStorage Storage { get; internal set; } = default;

  
        public bool AutoSave
        {
            get
            {
                return autoSave;
            }
            set
            {
                autoSave = value;
                // Raises the change notification so bound controls update.
                OnPropertyChanged(nameof(AutoSave));
            }
        }

        #endregion Public Properties
        private ICommand SaveCommand { get; set; }
        public SaveInvDocDialogViewModel(string loggedInUserId,Action? closeWindowAction)
        {
            this.closeWindowAction = closeWindowAction;
            this.loggedInUserId = loggedInUserId;
            // No predicate is passed, so the command can always run.
            SaveCommand = new DelegateCommand<object>(OnSave, null);
        }

        #region Internal Methods

        /// <summary>
        /// Writes and persists the setting only when auto-save is enabled; when AutoSave is false
        /// nothing is stored. The close callback runs in either case, if one was supplied.
        /// </summary>
        internal void OnSave(object obj)
        {

            if (AutoSave)
            {
                AutoSave autoSave = new AutoSave();
                autoSave.IsAutoSave = this.AutoSave;
                Storage.Add("AutoSaveDocuments"+loggedInUserId, autoSave);
                Storage.Save();              
            }

            if (closeWindowAction != null)
            {
                closeWindowAction();
            }
        }

        #endregion Internal Methods
    }
    internal class DelegateCommand<T> : ICommand
    {

        // fields:
        private readonly Action<T> _execute = null!;
        private readonly Func<T, bool> _canExecute = null!;

        // constructor
        public DelegateCommand(Action<T> execute, Func<T, bool>? canExecute = null)
        {
            // Rejects a null action up front so Execute never calls null.
            _execute = execute ?? throw new ArgumentNullException("execute");
            _canExecute = canExecute!;
        }

        // events:
        public event EventHandler? CanExecuteChanged
        {
            // Hooking into RequerySuggested lets WPF re-check CanExecute whenever it re-queries
            // its commands, so the command never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        // methods:
        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always enabled.
            return _canExecute == null ? true : _canExecute(Convert(parameter));
        }

        public void Execute(object parameter)
        {
            _execute(Convert(parameter));
        }

        /// <summary>
        /// A null parameter or one of the wrong type becomes default(T) rather than throwing.
        /// </summary>
        private static T Convert(object parameter)
        {
            if (parameter is T t)
                return t;
            else
                return default(T);
        }
    }
}
