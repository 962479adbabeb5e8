/*
 * Backs the product detail page. It loads the shared cart first so that the product is priced in
 * the cart's currency, then adds the shown product to that cart at the chosen quantity.
 * AddToShoppingCart needs LoadAsync to have set Product.
 */
using Bratalor.Central.Cloud.Domain.Product.Models;
using Bratalor.Central.Store.Domain.Checkouts;
using Bratalor.Central.Store.Domain.Common.ViewModels;

namespace Bratalor.Central.Store.Domain.Store
{
    public class ProductDetailPageViewModel : BaseViewModel
    {
        private readonly CentralCloudClient centralCloudClient;

        public ProductDetailPageViewModel(CentralCloudClient centralCloudClient, ShoppingCartService shoppingCartService)
        {
            this.centralCloudClient = centralCloudClient;
            ShoppingCartService = shoppingCartService;
        }

        public ShoppingCartService ShoppingCartService { get; }
        public ProductModel Product { get; private set; }
        public int Quantity { get; set; } = 1;

        /// <summary>
        /// Loads the cart, then the product in the cart's currency
        /// </summary>
        public async Task LoadAsync(string id, string userId)
        {
            IsLoading = true;
            // Awaiting the cart load first means Currency has been taken from storage or the
            // currency list before the product is requested.
            await ShoppingCartService.LoadAsync();
            Product = await centralCloudClient.GetProductAsync(id, ShoppingCartService.ShoppingCart.Currency);
            IsLoading = false;
        }

        /// <summary>
        /// Keys the cart line on the physical product's id and copies the component's name and
        /// price, so adding the same product again merges into one line.
        /// </summary>
        public void AddToShoppingCart() =>
            ShoppingCartService.AddItem(Product.PhysicalProduct.Id, Product.Component.Name, Product.Component.Price, Quantity);
    }
}
