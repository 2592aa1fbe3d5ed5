/*
 * Hosts one child view model for a dialog and notifies bindings when it is replaced, so the
 * displayed content follows it.
 */
using Autodesk.DataExchange.UI.ViewModels.Interface;

namespace Autodesk.DataExchange.UI.ViewModels
{
    internal class DialogParentViewModel : BaseViewModel, IBaseViewModel
    {
        private IBaseViewModel viewModel;
        public IBaseViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                viewModel = value;
                OnPropertyChanged(nameof(ViewModel));
            }
        }
    }
}
