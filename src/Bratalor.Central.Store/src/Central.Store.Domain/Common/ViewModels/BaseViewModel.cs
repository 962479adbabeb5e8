/*
 * Supplies the view models' loading flag and PropertyChanged event. BaseComponent subscribes to
 * that event and re-renders on every raise.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Bratalor.Central.Store.Domain.Common.ViewModels
{
    /// <summary>
    /// The base of the view models: loading state and change notification
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts true, so a view model reports loading until its own code sets the flag false.
        /// </summary>
        private bool isLoading = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsLoading
        {
            get => isLoading;
            protected set
            {
                isLoading = value;
                // The event is raised even when the value is unchanged, and CallerMemberName fills
                // in IsLoading as the property name.
                OnPropertyChanged();
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
