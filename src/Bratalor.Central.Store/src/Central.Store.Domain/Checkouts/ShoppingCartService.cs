/*
 * Holds the cart in memory and loads it from the browser's localStorage together with the currency
 * list. It writes the cart back only when SaveItemsAsync is called. Every change raises Changed,
 * which view models forward as property changes. LoadAsync must complete before the cart's
 * Currency is relied on, because the cart starts as an empty model with no currency.
 */
using System.Text.Json;
using Microsoft.JSInterop;
using Bratalor.Central.Cloud.Domain.Currency.Models;

namespace Bratalor.Central.Store.Domain.Checkouts
{
    /// <summary>
    /// The app's shopping cart: its items and currency, kept in the browser's localStorage
    /// </summary>
    public class ShoppingCartService
    {
        private const string StorageKey = "shoppingCart";

        private readonly CentralCloudClient centralCloudClient;
        private readonly IJSRuntime js;
        /// <summary>
        /// Holds the load task. It is set on the first LoadAsync call and returned to every later
        /// caller, so repeated or concurrent loads share one fetch. The task is kept whatever its
        /// outcome.
        /// </summary>
        private Task loading;

        public ShoppingCartService(CentralCloudClient centralCloudClient, IJSRuntime js)
        {
            this.centralCloudClient = centralCloudClient;
            this.js = js;
        }

        public event Action Changed;

        public ShoppingCartModel ShoppingCart { get; private set; } = new();
        public List<CurrencyModel> Currencies { get; private set; } = new();
        public bool IsBusy { get; private set; }

        /// <summary>
        /// Loads the currencies and the saved cart, once
        /// </summary>
        public Task LoadAsync() => loading ??= LoadCurrenciesAndItemsAsync();

        private async Task LoadCurrenciesAndItemsAsync()
        {
            Currencies = await centralCloudClient.GetCurrenciesAsync();
            var saved = await js.InvokeAsync<string>("localStorage.getItem", StorageKey);
            // No saved entry gives an empty cart. A saved one is read back with the same default
            // serializer options that SaveItemsAsync writes with.
            ShoppingCart = saved == null ? new ShoppingCartModel() : JsonSerializer.Deserialize<ShoppingCartModel>(saved);
            // A saved currency is kept. Otherwise the first currency from the server is used, or
            // null when that list is empty.
            ShoppingCart.Currency ??= Currencies.FirstOrDefault()?.Id;
            Changed?.Invoke();
        }

        public void AddItem(string productId, string name, decimal unitPrice, int quantity)
        {
            // Items are matched by product id. Adding the same product twice, first 2 and then 3,
            // gives one line of 5, and that line keeps its first name and unit price.
            var item = ShoppingCart.Items.FirstOrDefault(i => i.ProductId == productId);
            if (item == null)
            {
                ShoppingCart.Items.Add(new ShoppingCartItemModel { ProductId = productId, Name = name, UnitPrice = unitPrice, Quantity = quantity });
            }
            else
            {
                item.Quantity += quantity;
            }
            Changed?.Invoke();
        }

        /// <summary>
        /// Sets the cart's currency and prices its items again in it
        /// </summary>
        public async Task ChangeCurrencyAsync(string currency)
        {
            // IsBusy is raised with its own Changed event before the first request, so listeners
            // see it during the requests.
            IsBusy = true;
            Changed?.Invoke();
            try
            {
                foreach (var item in ShoppingCart.Items)
                {
                    // Prices are fetched one request per item, in sequence. If one request fails,
                    // the items already repriced keep their new price while Currency stays the old
                    // one.
                    var product = await centralCloudClient.GetProductAsync(item.ProductId, currency);
                    item.UnitPrice = product.Component.Price;
                }
                ShoppingCart.Currency = currency;
            }
            finally
            {
                // Clearing IsBusy in finally means a failed request does not leave it set.
                IsBusy = false;
                Changed?.Invoke();
            }
        }

        /// <summary>
        /// Only this writes the cart back to storage. AddItem and ChangeCurrencyAsync change only
        /// the in-memory cart.
        /// </summary>
        public async Task SaveItemsAsync() =>
            await js.InvokeVoidAsync("localStorage.setItem", StorageKey, JsonSerializer.Serialize(ShoppingCart));
    }
}
