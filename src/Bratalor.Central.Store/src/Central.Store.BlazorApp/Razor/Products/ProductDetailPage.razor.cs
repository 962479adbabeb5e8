/*
 * Renders the detail page for one product at /products/{id}: its main image and thumbnails, name,
 * price in the cart's currency, description, a quantity picker with an add-to-cart button, related
 * products, and a checkout cart modal. OnInitializedAsync caches the authentication state, and
 * OnParametersSetAsync then loads the product through the view model for the route Id and that
 * user's id. Blazor awaits OnInitializedAsync before it calls OnParametersSetAsync, so the cached
 * state is always set before the first load. A currency change first switches the cart's currency
 * and then reloads the product. While the page is alive it saves the cart's items on every
 * navigation and stops listening in Dispose.
 */
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Radzen.Blazor;
using Bratalor.Central.Store.BlazorApp.Extensions;
using Bratalor.Central.Store.BlazorApp.Razor.Checkouts;
using Bratalor.Central.Store.BlazorApp.Razor.Common;
using Bratalor.Central.Store.Domain.Common.Extensions;
using Bratalor.Central.Store.Domain.Store;
namespace Bratalor.Central.Store.BlazorApp.Razor.Products
{
    /// <summary>
    /// Blazor reuses this instance when the user moves to another product through a related-product
    /// link, so Id changes and OnParametersSetAsync runs again without a new initialization.
    /// </summary>
    [Route("/products/{id}")]
    [Layout(typeof(StoreLayoutComponent))]
    public class ProductDetailPage :
        BaseComponent<ProductDetailPageViewModel>
    {
        #region Properties

        [Parameter]
        public string Id { get; set; }
        /// <summary>
        /// Assigned once in OnInitializedAsync and read by every LoadAsync call to get the user id;
        /// it stays null until that await finishes.
        /// </summary>
        public AuthenticationState authenticationState;
        [CascadingParameter]
        public Task<AuthenticationState> AuthenticationStateTask { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private IJSRuntime JS { get; set; }

        #endregion Properties

        #region Rendering

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Passed to RadzenNumeric as nullable decimals, so the picker accepts quantities from
            // 1 through 10.
            const int minQuantity = 1;
            const int maxQuantity = 10;

            var cartService = ViewModel.ShoppingCartService;

            // The sequence numbers are fixed per source position so the render diff can match
            // elements between renders; they must not depend on data.
            builder.OpenComponent<ShippingWarningComponent>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\n");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex justify-content-end product-details-cart");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex align-items-center justify-content-end");
            // The currency selector appears only once the cart has a currency, and its change
            // event calls CurrencyChangedAsync.
            if (cartService.ShoppingCart.Currency != null)
            {
                builder.OpenComponent<StoreCurrencySelectorComponent>(6);
                builder.AddAttribute(7, "Currency", cartService.ShoppingCart.Currency);
                builder.AddAttribute(8, "Currencies", cartService.Currencies);
                builder.AddAttribute(9, "IsBusy", cartService.IsBusy);
                builder.AddAttribute(10, "CurrencyChanged",
                    EventCallback.Factory.Create<string>(this, CurrencyChangedAsync));
                builder.CloseComponent();
            }
            builder.OpenComponent<CartIconComponent>(11);
            // With the null-conditional operators, ItemCount is null rather than an exception when
            // the cart or its Items is null.
            builder.AddAttribute(12, "ItemCount", cartService.ShoppingCart?.Items?.Count());
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(13, "\n");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "product-details");
            // The breadcrumb is static markup added as one block, so it is never diffed piece by
            // piece.
            builder.AddMarkupContent(16, "<div><ol class=\"breadcrumb m-0\"><li class=\"breadcrumb-item\"><a href=\"/products\">Products</a></li>\n            <li class=\"breadcrumb-item active\">Details</li></ol></div>\n    ");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "row");
            // While the view model is loading, the whole product card is replaced by a spinner
            // inside the same row.
            if (!ViewModel.IsLoading)
            {
                var product = ViewModel.Product;

                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "col-12");
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "card");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "card-body");
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "row");

                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "col-md-5 mb-3 mb-lg-0 select-product-block");
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "d-flex");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "col pe-3");
                builder.OpenElement(33, "a");
                // The main image and every thumbnail link to their full image and carry the same
                // data-lightbox value.
                builder.AddAttribute(34, "href", ProductImageDisplayExtension.GetPhysicalProductImage(product.PhysicalProduct.Image));
                builder.AddAttribute(35, "data-lightbox", "productImage");
                builder.AddAttribute(36, "class", "d-block mb-3 select-product-img");
                builder.OpenElement(37, "img");
                builder.AddAttribute(38, "src", ProductImageDisplayExtension.GetPhysicalProductImage(product.PhysicalProduct.Image));
                builder.AddAttribute(39, "class", "img-fluid border");
                builder.AddAttribute(40, "alt", "Product-img");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(41, "\n                                    ");
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "select-product-thumb");
                // When AdditionalImages is null, the thumbnail container is still rendered but
                // left empty.
                if (product.PhysicalProduct.AdditionalImages != null)
                {
                    // Every iteration reuses sequence numbers 44 to 51, because sequence numbers
                    // identify a source position, not a loop index.
                    foreach (var image in product.PhysicalProduct.AdditionalImages)
                    {
                        builder.OpenElement(44, "a");
                        builder.AddAttribute(45, "href", ProductImageDisplayExtension.GetPhysicalProductImage(image));
                        builder.AddAttribute(46, "data-lightbox", "productImage");
                        builder.AddAttribute(47, "class", "d-block mb-2 img-thumbnail");
                        builder.OpenElement(48, "img");
                        builder.AddAttribute(49, "src", ProductImageDisplayExtension.GetPhysicalProductImage(image));
                        builder.AddAttribute(50, "class", "img-fluid");
                        builder.AddAttribute(51, "alt", product.Component.Name);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(52, "\n                            ");

                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "class", "col-md-7");
                builder.OpenElement(55, "form");
                builder.AddAttribute(56, "class", "ps-lg-4");
                builder.OpenElement(57, "h3");
                builder.AddAttribute(58, "class", "mt-0");
                builder.AddContent(59, product.Component.Name);
                builder.CloseElement();
                builder.AddMarkupContent(60, "\n                                    ");
                builder.OpenElement(61, "h4");
                builder.OpenElement(62, "b");
                // The price is formatted with the cart's current currency, so it changes after
                // CurrencyChangedAsync reloads.
                builder.AddContent(63, CurrencyDisplayExtension.AddCurrency(product.Component.Price, cartService.ShoppingCart.Currency));
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(64, "\n                                    ");
                builder.OpenElement(65, "p");
                builder.AddContent(66, product.Component.Description);
                builder.CloseElement();
                builder.AddMarkupContent(67, "\n                                    ");
                builder.OpenElement(68, "div");
                builder.AddAttribute(69, "class", "mt-4");
                builder.AddMarkupContent(70, "<h6 class=\"font-14\">Quantity</h6>\n                                        ");
                builder.OpenElement(71, "div");
                builder.AddAttribute(72, "class", "d-flex");
                builder.OpenElement(73, "div");
                builder.AddAttribute(74, "class", "rz-qty-input");
                // Value, ValueChanged and ValueExpression together form a two-way binding: typing
                // 3 raises ValueChanged, which sets ViewModel.Quantity to 3, and the next render
                // shows 3 again.
                builder.OpenComponent<RadzenNumeric<int>>(75);
                builder.AddAttribute(76, "Min", (decimal?)minQuantity);
                builder.AddAttribute(77, "Max", (decimal?)maxQuantity);
                builder.AddAttribute(78, "Placeholder", "Qty");
                builder.AddAttribute(79, "Value", ViewModel.Quantity);
                builder.AddAttribute(80, "ValueChanged",
                    EventCallback.Factory.Create<int>(this, value => { ViewModel.Quantity = value; }));
                builder.AddAttribute(81, "ValueExpression",
                    (Expression<Func<int>>)(() => ViewModel.Quantity));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(82, "\n                                            ");
                // The button's type is "button" so a click does not submit the enclosing form.
                // Through its data-bs attributes it also opens the #right-modal element, which is
                // the CheckoutCartComponent rendered at the end, while the click calls
                // ViewModel.AddToShoppingCart.
                builder.OpenElement(83, "button");
                builder.AddAttribute(84, "type", "button");
                builder.AddAttribute(85, "class", "btn btn-primary ms-2");
                builder.AddAttribute(86, "data-bs-toggle", "modal");
                builder.AddAttribute(87, "data-bs-target", "#right-modal");
                builder.AddAttribute(88, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.AddToShoppingCart));
                builder.AddMarkupContent(89, "<i class=\"mdi mdi-cart me-1\"></i> Add to cart");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                // This closes the inner row opened in the card body, so the related-products block
                // sits below the image and detail columns but inside the same card.
                builder.CloseElement();
                builder.AddMarkupContent(90, "\n                        ");

                builder.OpenElement(91, "div");
                builder.AddAttribute(92, "class", "related-products my-3");
                // The heading and list appear only when RelatedProducts is not null; an empty list
                // still shows the heading.
                if (product.RelatedProducts != null)
                {
                    builder.AddMarkupContent(93, "<h4>Related Products</h4>\n                                ");
                    builder.OpenElement(94, "div");
                    builder.AddAttribute(95, "class", "row store-product-list");
                    foreach (var related in product.RelatedProducts)
                    {
                        builder.OpenElement(96, "div");
                        builder.AddAttribute(97, "class", "col-md-3");
                        builder.OpenElement(98, "a");
                        // Each link goes to /products/ followed by the physical product's Id,
                        // which routes back to this page with a new Id parameter.
                        builder.AddAttribute(99, "href", "/products/" + related.PhysicalProduct.Id);
                        builder.AddAttribute(100, "class", "store-product-link");
                        builder.OpenElement(101, "div");
                        builder.AddAttribute(102, "class", "card border mb-1");
                        builder.OpenElement(103, "div");
                        builder.AddAttribute(104, "class", "card-body");
                        builder.OpenElement(105, "img");
                        builder.AddAttribute(106, "src", ProductImageDisplayExtension.GetPhysicalProductImage(related.PhysicalProduct.Image));
                        builder.AddAttribute(107, "alt", related.Component.Name);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(108, "\n                                                ");
                        builder.OpenElement(109, "div");
                        builder.OpenElement(110, "p");
                        builder.AddAttribute(111, "class", "mb-0");
                        builder.OpenElement(112, "b");
                        builder.AddContent(113, related.Component.Name);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(114, "\n                                                    ");
                        builder.OpenElement(115, "p");
                        builder.AddContent(116, CurrencyDisplayExtension.AddCurrency(related.Component.Price, cartService.ShoppingCart.Currency));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                // These four calls close related-products, card-body, card and col-12, in the
                // reverse order of their opening.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenComponent<SpinnerComponent>(117);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(118, "\n");

            // The modal's ComponentId must stay "right-modal" to match the add-to-cart button's
            // data-bs-target.
            builder.OpenComponent<CheckoutCartComponent>(119);
            builder.AddAttribute(120, "ComponentId", "right-modal");
            builder.CloseComponent();
        }

        #endregion Rendering

        #region Overrides

        /// <summary>
        /// Initialization runs the base setup, the JS call, the navigation subscription and the
        /// authentication await, in that order.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // Calls a globally defined JavaScript function by name, once per component instance,
            // so moving to a related product that reuses the instance does not call it again.
            await JS.InvokeVoidAsync("triggerViewContent");

            // This handler is removed in Dispose; without that, the NavigationManager would keep
            // calling into a disposed page.
            NavigationManager.LocationChanged += LocationChanged;

            // The cascading task is awaited once and its result kept, so later loads read the
            // field instead of awaiting again.
            authenticationState = await AuthenticationStateTask;

        }

        /// <summary>
        /// Runs after initialization and again whenever parameters change, so each new Id reloads
        /// the product and its related products.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();

            await ViewModel.LoadAsync(Id, authenticationState.GetUserId());
        }

        /// <summary>
        /// The currency change completes before the reload, so the reload reads the cart's new
        /// currency for the prices it shows.
        /// </summary>
        protected async Task CurrencyChangedAsync(string currency)
        {
            await ViewModel.ShoppingCartService
                .ChangeCurrencyAsync(currency);

            await ViewModel
                .LoadAsync(Id, authenticationState.GetUserId());
        }

        /// <summary>
        /// The method is async void because the event delegate returns void, so navigation does not
        /// wait for the save. It runs on every location change while subscribed, which includes
        /// following a related-product link.
        /// </summary>
        private async void LocationChanged(object sender, LocationChangedEventArgs e)
        {
            await ViewModel.ShoppingCartService.SaveItemsAsync();
        }

        /// <summary>
        /// The handler is detached before the base class disposes, so no save can start on a page
        /// that is being torn down.
        /// </summary>
        public override void Dispose()
        {
            NavigationManager.LocationChanged -= LocationChanged;

            base.Dispose();
        }

        #endregion Overrides
    }
}
