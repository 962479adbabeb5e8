/*
 * Drives the product detail page through bUnit against the in-process server's seeded catalog. It
 * checks how the page shows a product, adds it to the cart, reprices the page and the cart when
 * the currency changes, and keeps the cart across page loads. Each page test starts from
 * RenderProduct, then clicks or changes inputs and reads the markup back. The last test renders
 * the shipping warning component alone under different configuration values.
 */
using Bunit;
using Bratalor.Central.Store.BlazorApp.Razor.Common;
using Bratalor.Central.Store.BlazorApp.Razor.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace Bratalor.Central.Store.Tests
{
    public class ProductDetailPageTests : StoreTestContext
    {
        /// <summary>
        /// The page fills in only after its data arrives from the server, so returning before the
        /// h3 exists would make the first Find run on an incomplete render.
        /// </summary>
        private IRenderedComponent<ProductDetailPage> RenderProduct(string id)
        {
            var page = Render<ProductDetailPage>(parameters => parameters.Add(p => p.Id, id));
            page.WaitForElement("h3");
            return page;
        }

        [Fact]
        public void Shows_the_product_with_its_price_and_related_products()
        {
            var page = RenderProduct("hand-cradle");

            Assert.Equal("Hand Cradle", page.Find("h3").TextContent);
            Assert.Equal("149.00 USD", page.Find("h4 b").TextContent);
            Assert.Contains("holds the Bratalor sensor", page.Markup);
            // Two related-product links are expected; the first is checked for its link target and
            // for its own price.
            var related = page.FindAll(".store-product-link");
            Assert.Equal(2, related.Count);
            Assert.Equal("/products/charging-dock", related[0].GetAttribute("href"));
            Assert.Contains("39.99 USD", related[0].TextContent);
            // Present because the base context sets ShowShippingWarning to true.
            Assert.NotNull(page.Find("#shippingWarning"));
        }

        [Fact]
        public async Task Add_to_cart_adds_the_quantity_and_the_cart_modal_lists_it()
        {
            var page = RenderProduct("hand-cradle");

            // The quantity is changed before the click, so the line should go into the cart with
            // quantity 3 rather than the default.
            await page.Find(".rz-qty-input input").ChangeAsync(new ChangeEventArgs { Value = "3" });
            await page.Find("button.btn-primary").ClickAsync(new MouseEventArgs());

            // The count is of cart lines, not units, so one line holding three items shows 1. The
            // modal's line total is 3 × 149.00 = 447.00 USD.
            Assert.Equal("1", page.Find(".product-count").TextContent);
            var modal = page.Find("#right-modal");
            Assert.Contains("Hand Cradle", modal.TextContent);
            Assert.Contains("(qty. 3)", modal.TextContent);
            Assert.Contains("447.00 USD", modal.TextContent);
        }

        [Fact]
        public async Task Adding_the_same_product_again_raises_its_quantity_on_one_line()
        {
            var page = RenderProduct("hand-cradle");

            // No quantity is set, so each click adds the default. Two clicks give quantity 2 on
            // the same line, 2 × 149.00 = 298.00 USD, while the line count stays 1.
            await page.Find("button.btn-primary").ClickAsync(new MouseEventArgs());
            await page.Find("button.btn-primary").ClickAsync(new MouseEventArgs());

            Assert.Equal("1", page.Find(".product-count").TextContent);
            Assert.Contains("(qty. 2)", page.Find("#right-modal").TextContent);
            Assert.Contains("298.00 USD", page.Find("#right-modal").TextContent);
        }

        [Fact]
        public async Task Changing_the_currency_prices_the_page_and_the_cart_in_it()
        {
            var page = RenderProduct("hand-cradle");
            await page.Find(".rz-qty-input input").ChangeAsync(new ChangeEventArgs { Value = "3" });
            await page.Find("button.btn-primary").ClickAsync(new MouseEventArgs());

            // ChangeCurrency is a component method called from the test, so it goes through
            // InvokeAsync to run on the renderer's dispatcher.
            await page.InvokeAsync(() => page.FindComponent<StoreCurrencySelectorComponent>().Instance.ChangeCurrency("CAD"));

            // Repricing is asynchronous, so the first check waits. Once it passes, the related
            // product and the cart line are read directly; the cart line is 3 × 199.00 = 597.00
            // CAD.
            page.WaitForAssertion(() => Assert.Equal("199.00 CAD", page.Find("h4 b").TextContent));
            Assert.Contains("53.99 CAD", page.Find(".store-product-link").TextContent);
            Assert.Contains("597.00 CAD", page.Find("#right-modal").TextContent);
        }

        [Fact]
        public async Task The_cart_saved_on_leaving_the_page_is_there_on_the_next_load()
        {
            var page = RenderProduct("hand-cradle");
            await page.Find(".rz-qty-input input").ChangeAsync(new ChangeEventArgs { Value = "2" });
            await page.Find("button.btn-primary").ClickAsync(new MouseEventArgs());
            await page.InvokeAsync(() => page.FindComponent<StoreCurrencySelectorComponent>().Instance.ChangeCurrency("CAD"));
            page.WaitForAssertion(() => Assert.Equal("199.00 CAD", page.Find("h4 b").TextContent));

            // Leaving the page is what should trigger the save to local storage, so the test waits
            // for a setItem call instead of reading it at once.
            Services.GetRequiredService<NavigationManager>().NavigateTo("/products/charging-dock");

            page.WaitForAssertion(() => Assert.NotEmpty(JSInterop.Invocations["localStorage.setItem"]));
            // The second argument of the latest setItem call is the saved value, and its string is
            // handed unchanged to a fresh context.
            var saved = (string)JSInterop.Invocations["localStorage.setItem"].Last().Arguments[1];
            // A separate context has its own services, JS interop and server, so nothing carries
            // over except the string returned for the cart key.
            using var next = new NextVisit();
            next.JSInterop.Setup<string>("localStorage.getItem", "shoppingCart").SetResult(saved);
            var nextPage = next.Render<ProductDetailPage>(parameters => parameters.Add(p => p.Id, "charging-dock"));
            nextPage.WaitForElement("h3");
            // The currency chosen before leaving comes back with the cart: the new page is in CAD,
            // and the line of two at 199.00 CAD totals 398.00 CAD.
            Assert.Equal("53.99 CAD", nextPage.Find("h4 b").TextContent);
            Assert.Contains("(qty. 2)", nextPage.Find("#right-modal").TextContent);
            Assert.Contains("398.00 CAD", nextPage.Find("#right-modal").TextContent);
        }

        [Theory]
        [InlineData("compass", "true", true)]
        [InlineData("insights", "true", false)]
        [InlineData("link_business", "true", false)]
        [InlineData("compass", "false", false)]
        public void The_shipping_warning_follows_the_setting_except_for_products_without_shipping(string softwareProductId, string setting, bool shown)
        {
            // Replaces the base context's configuration, since the last registration is the one
            // resolved. It must be added before rendering, because bUnit builds the service
            // provider on the first render.
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { ["ShowShippingWarning"] = setting }).Build());

            var warning = Render<ShippingWarningComponent>(parameters => parameters.Add(p => p.SoftwareProductId, softwareProductId));

            // Only compass with the setting on shows the warning; insights and link_business never
            // do, whatever the setting.
            Assert.Equal(shown, warning.FindAll("#shippingWarning").Count == 1);
        }

        /// <summary>
        /// StoreTestContext is abstract, so this empty subclass is what lets a test create a
        /// second, independent context.
        /// </summary>
        private class NextVisit : StoreTestContext
        {
        }
    }
}
