using Bratalor.Central.Store.Domain.Common.ViewModels;

namespace Bratalor.Central.Store.Domain.Checkouts
{
    public class CheckoutCartComponentViewModel : BaseViewModel
    {
        public CheckoutCartComponentViewModel(ShoppingCartService shoppingCartService)
        {
            ShoppingCartService = shoppingCartService;
            ShoppingCartService.Changed += () => OnPropertyChanged(nameof(ShoppingCart));
            IsLoading = false;
        }

        public ShoppingCartService ShoppingCartService { get; }

        public ShoppingCartModel ShoppingCart => ShoppingCartService.ShoppingCart;
    }
}
