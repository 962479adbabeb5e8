/*
 * Exposes the shared cart to the checkout cart component and re-raises every cart Changed event as
 * a ShoppingCart property change. It has nothing to fetch, so the constructor clears IsLoading at
 * once.
 */
using Bratalor.Central.Store.Domain.Common.ViewModels;

namespace Bratalor.Central.Store.Domain.Checkouts
{
    public class CheckoutCartComponentViewModel : BaseViewModel
    {
        private readonly ShoppingCartService shoppingCartService;

        public CheckoutCartComponentViewModel(ShoppingCartService shoppingCartService)
        {
            this.shoppingCartService = shoppingCartService;
            shoppingCartService.Changed += () => OnPropertyChanged(nameof(ShoppingCart));
            IsLoading = false;
        }

        public ShoppingCartModel ShoppingCart => shoppingCartService.ShoppingCart;
    }
}
