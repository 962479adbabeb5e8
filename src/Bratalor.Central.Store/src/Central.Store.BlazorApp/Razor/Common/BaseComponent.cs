using System.ComponentModel;
using Microsoft.AspNetCore.Components;
using Bratalor.Central.Store.Domain.Common.ViewModels;

namespace Bratalor.Central.Store.BlazorApp.Razor.Common
{
    /// <summary>
    /// The base of the components that show a view model: re-renders when the view model reports a change
    /// </summary>
    public abstract class BaseComponent<TViewModel> : ComponentBase, IDisposable
        where TViewModel : BaseViewModel
    {
        #region Properties

        [Inject]
        public TViewModel ViewModel { get; set; }

        #endregion Properties

        #region Overrides

        protected override void OnInitialized()
        {
            ViewModel.PropertyChanged += ViewModelChanged;
        }

        private void ViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            InvokeAsync(StateHasChanged);
        }

        public virtual void Dispose()
        {
            ViewModel.PropertyChanged -= ViewModelChanged;
        }

        #endregion Overrides
    }
}
