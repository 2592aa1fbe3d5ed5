/*
 * Wraps an Action<T> and an optional Predicate<T> as a WPF ICommand, casting the untyped command
 * parameter to T before calling either one. The command never raises its own change event;
 * re-querying CanExecute is left to the WPF CommandManager.
 */
using System;
using System.Windows.Input;

namespace Autodesk.DataExchange.UI.ViewModels.Commands
{
    /// <summary>
    /// A simple ICommand wrapper for a delegate method,
    /// giving it the capability of attaching itself to a UI button.
    /// </summary>
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public class RelayCommand<T> : ICommand
    {
		private readonly Action<T> execute;
		private readonly Predicate<T> canExecute;

		public RelayCommand(Action<T> execute)
			: this(execute, null)
		{
		}


		public RelayCommand(Action<T> execute, Predicate<T> canExecute)
		{
			if(execute == null) {
				throw new ArgumentNullException("execute");
			}

			this.execute = execute;
			this.canExecute = canExecute;
		}

		public bool CanExecute(object parameter)
		{
			// With no predicate given, the command is always enabled.
			return this.canExecute == null || this.canExecute((T)parameter);
		}

		public event EventHandler CanExecuteChanged
		{
			// Handlers are attached to CommandManager.RequerySuggested, so WPF re-queries
			// CanExecute on its own input events and whenever RaiseCanExecuteChanged is called.
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public void Execute(object parameter)
		{
			this.execute((T)parameter);
		}

		public void RaiseCanExecuteChanged()
		{
			CommandManager.InvalidateRequerySuggested();
		}
	}
}
