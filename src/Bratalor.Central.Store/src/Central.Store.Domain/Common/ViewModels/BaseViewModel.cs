using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Bratalor.Central.Store.Domain.Common.ViewModels
{
    /// <summary>
    /// The base of the view models: loading state and change notification
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        private bool isLoading = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsLoading
        {
            get => isLoading;
            protected set => SetProperty(ref isLoading, value);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                OnPropertyChanged(propertyName);
            }
        }
    }
}
