/*
 * A save prompt window and its view model. Clicking Save closes the window with a true result, and
 * the view model's save step stores an auto-save setting under a per-user key when AutoSave is
 * checked, then runs the supplied close action.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Metrics;
using Autodesk.DataExchange.UI;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.ViewModels;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using Autodesk.DataExchange.UI.ViewModels.Exchanges;
using CADFramework.Common.Core_Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace InvAddIn.Views
{
    [ExcludeFromCodeCoverage]
    public partial class SaveInvDocDialog : Window
    {
        public SaveInvDocDialog()
        {
            InitializeComponent();
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // For a window opened with ShowDialog, setting this value also closes it and makes
            // ShowDialog return true.
            this.DialogResult = true; // Mark the dialog as "OK"
        }
    }

    internal class SaveInvDocDialogViewModel : Autodesk.DataExchange.Core.Notifiable
    {
        private string loggedInUserId;
        private Action? closeWindowAction;
        public IStorage Storage { get; internal set; }
        private bool autoSave;
        public bool AutoSave
        {
            get => autoSave;
            set
            {
                autoSave = value;
                // Raises a change notice so that a bound checkbox stays in step with the value.
                OnPropertyChanged(nameof(AutoSave));
            }
        }

        private RelayCommand<object> SaveCommand { get; set; }

        public SaveInvDocDialogViewModel(string loggedInUserId, Action closeWindowAction)
        {
            this.closeWindowAction = closeWindowAction;
            this.loggedInUserId = loggedInUserId;
            SaveCommand = new RelayCommand<object>(OnSave);
        }

        internal void OnSave(object obj)
        {
            // When AutoSave is false nothing is stored, and the window is still closed.
            if (AutoSave)
            {
                var autoSave = new InventorConnector.AutoSave();
                autoSave.IsAutoSave = AutoSave;
                // The key joins a fixed prefix with the user id, so each user keeps a separate
                // setting; Storage must be assigned before this runs with AutoSave true.
                Storage.Add($"AutoSaveDocuments{loggedInUserId}", autoSave);
                Storage.Save();
            }

            closeWindowAction?.Invoke();
        }
    }
}
