/*
 * Renders a read-only order summary for a registration by building the Blazor render tree by hand.
 * It shows the product image, the plan's initial and subscription price rows, one row per
 * registration item, then subtotal, optional shipping, discount with promo name, optional tax, and
 * total. ShowShippingCosts and ShowTaxes decide whether those rows appear, and GetTotal removes
 * the same amounts from the total when their rows are hidden. Each amount is formatted with
 * Registration.Currency through CurrencyDisplayExtension.AddCurrency. Registration is dereferenced
 * without a null check, so it must be set before the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Bratalor.Central.Cloud.Domain.Registration.Models;
using Bratalor.Central.Cloud.Domain.Subscription.Models;
using Bratalor.Central.Store.BlazorApp.Extensions;
using Bratalor.Central.Store.BlazorApp.Razor.Common;

namespace Bratalor.Central.Store.BlazorApp.Razor.Registrations;

[Layout(typeof(StoreLayoutComponent))]
public class RegistrationOrderSummaryComponent : ComponentBase
{
    #region Parameters
    /// <summary>
    /// The Registration to display
    /// </summary>
    [Parameter]
    public RegistrationModel Registration { get; set; }

    /// <summary>
    /// Should the Component show shipping costs?
    /// </summary>
    [Parameter]
    public bool ShowShippingCosts { get; set; }

    /// <summary>
    /// Should the Component show taxes
    /// </summary>
    [Parameter]
    public bool ShowTaxes { get; set; }
    #endregion

    #region Rendering
    /// <summary>
    /// Sequence numbers are fixed literals, one per call site, and Blazor diffs renders by them.
    /// The loop reuses 28–42 on every iteration because the numbers identify code positions, not
    /// instances. When adding calls, give them unused numbers and leave the existing ones as they
    /// are.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Product is null when the registration has no plan, and the image src then gets null
        // instead of a call to the image helper.
        var product = Registration.Plan?.SoftwareProduct;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "compass2-product-img pb-1");
        builder.OpenElement(2, "img");
        builder.AddAttribute(3, "src", product == null ? null : ProductImageDisplayExtension.GetSoftwareProductImage(product.ImageUrl));
        builder.AddAttribute(4, "class", "img-fluid border");
        builder.AddAttribute(5, "alt", "Product-img");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(6, "\n<hr class=\"my-1\">\n");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "cart-total");
        // Both plan rows, the one-time initial price and the recurring subscription price, are
        // written only when a plan is attached.
        if (Registration.Plan != null)
        {
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "cart-total-row p-0");
            builder.OpenElement(11, "p");
            builder.AddAttribute(12, "class", "cart-total-label mb-0 fw-bold");
            builder.AddContent(13, Registration.Plan.SoftwareProduct.Name);
            builder.CloseElement();
            builder.AddMarkupContent(14, "\n            ");
            builder.OpenElement(15, "p");
            builder.AddAttribute(16, "class", "cart-total-price mb-0");
            builder.AddContent(17, CurrencyDisplayExtension.AddCurrency(Registration.Plan.InitialPrice, Registration.Currency));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(18, "\n        ");

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "cart-total-row p-0");
            builder.OpenElement(21, "p");
            builder.AddAttribute(22, "class", "cart-total-label mb-0 fw-bold");
            // The label comes from the plan's payment frequency, for example Monthly gives
            // "Monthly Subscription".
            builder.AddContent(23, GetSubscriptionType(Registration.Plan.PaymentFrequency));
            builder.CloseElement();
            builder.AddMarkupContent(24, "\n            ");
            builder.OpenElement(25, "p");
            builder.AddAttribute(26, "class", "cart-total-price mb-0");
            builder.AddContent(27, CurrencyDisplayExtension.AddCurrency(Registration.Plan.SubscriptionPrice, Registration.Currency));
            builder.CloseElement();
            builder.CloseElement();
        }

        // A null item list and an empty one both produce no item rows.
        if (Registration.Items != null)
        {
            foreach (RegistrationItemModel item in Registration.Items)
            {
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "cart-total-row p-0");
                builder.OpenElement(30, "p");
                builder.AddAttribute(31, "class", "cart-total-label mb-0");
                builder.OpenElement(32, "span");
                builder.AddAttribute(33, "class", "fw-bold");
                builder.AddContent(34, item.Name);
                builder.CloseElement();
                builder.OpenElement(35, "span");
                builder.AddContent(36, "(qty. ");
                // The quantity is added as its own content between the two literals, so a quantity
                // of 3 renders as "(qty. 3)".
                builder.AddContent(37, item.Quantity);
                builder.AddContent(38, ")");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(39, "\n                ");
                builder.OpenElement(40, "p");
                builder.AddAttribute(41, "class", "cart-total-price mb-0");
                // Item rows show item.Total, not a unit price.
                builder.AddContent(42, CurrencyDisplayExtension.AddCurrency(item.Total, Registration.Currency));
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        // Closes the cart-total div opened before the plan rows.
        builder.CloseElement();
        builder.AddMarkupContent(43, "\n<hr class=\"my-1\">\n");

        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "cart-total");

        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "class", "cart-total-row p-0");
        // The label is fixed text, so it is emitted as static markup and is never diffed.
        builder.AddMarkupContent(48, "<p class=\"cart-total-label mb-0\">Subtotal</p>\n        ");
        builder.OpenElement(49, "p");
        builder.AddAttribute(50, "class", "cart-total-price mb-0");
        builder.AddContent(51, CurrencyDisplayExtension.AddCurrency(Registration.Subtotal, Registration.Currency));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(52, "\n    <hr class=\"my-1\">");

        // The shipping row needs both the flag and a chosen shipping method. GetTotal tests the
        // same method condition, so a hidden shipping price is also taken out of the total.
        if (ShowShippingCosts && Registration.Shipping?.Method != null)
        {
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "cart-total-row p-0");
            builder.AddMarkupContent(55, "<p class=\"cart-total-label mb-0\">Shipping</p>\n            ");
            builder.OpenElement(56, "p");
            builder.AddAttribute(57, "class", "cart-total-price mb-0");
            builder.AddContent(58, CurrencyDisplayExtension.AddCurrency(Registration.Shipping.Method.Price, Registration.Currency));
            builder.CloseElement();
            builder.CloseElement();
        }

        // The discount row and promo name appear only when a promotion object is attached. The
        // amount is prefixed with "- ", giving for example "- " followed by the formatted
        // discount.
        if (Registration.Promotion?.Promotion != null)
        {
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "cart-total-row p-0");
            builder.AddMarkupContent(61, "<p class=\"cart-total-label mb-0\">Discount</p>\n            ");
            builder.OpenElement(62, "p");
            builder.AddAttribute(63, "class", "cart-total-price mb-0");
            builder.AddContent(64, "- " + CurrencyDisplayExtension.AddCurrency(Registration.Discount, Registration.Currency));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(65, "\n        ");
            builder.OpenElement(66, "div");
            builder.OpenElement(67, "p");
            builder.AddAttribute(68, "class", "font-12 mb-0 break-all");
            builder.AddContent(69, "PROMO - (");
            builder.AddContent(70, Registration.Promotion.Promotion.Name);
            builder.AddContent(71, ")");
            builder.CloseElement();
            builder.CloseElement();
        }

        // The pattern match fails for a null Tax. A zero tax is also hidden, even when ShowTaxes
        // is true.
        if (ShowTaxes && Registration.Tax is decimal tax && tax != 0)
        {
            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", "cart-total-row p-0");
            builder.AddMarkupContent(74, "<p class=\"cart-total-label mb-0\">Tax</p>\n            ");
            builder.OpenElement(75, "p");
            builder.AddAttribute(76, "class", "cart-total-price mb-0");
            builder.AddContent(77, CurrencyDisplayExtension.AddCurrency(Registration.Tax, Registration.Currency));
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(78, "div");
        builder.AddAttribute(79, "class", "cart-total-row checkout-total-row p-0");
        builder.AddMarkupContent(80, "<p class=\"cart-total-label mb-0 fw-bold\">Total</p>\n        ");
        builder.OpenElement(81, "p");
        builder.AddAttribute(82, "class", "cart-total-price mb-0 fw-bold");
        // The total shown here is adjusted by GetTotal, so it leaves out shipping and tax whose
        // rows are switched off.
        builder.AddContent(83, CurrencyDisplayExtension.AddCurrency(GetTotal(), Registration.Currency));
        builder.CloseElement();
        builder.CloseElement();

        // Closes the cart-total div that holds the subtotal through total rows.
        builder.CloseElement();
    }
    #endregion

    #region Getters
    /// <summary>
    /// Only Monthly and Yearly have their own labels. Every other enum value falls through to "No
    /// Subscription".
    /// </summary>
    private string GetSubscriptionType(SubscriptionPaymentFrequencyEnum PaymentFrequency)
    {
        switch (PaymentFrequency)
        {
            case SubscriptionPaymentFrequencyEnum.Monthly:
                return "Monthly Subscription";
            case SubscriptionPaymentFrequencyEnum.Yearly:
                return "Yearly Subscription";
            default:
                return "No Subscription";
        }
    }

    /// <summary>
    /// Gets the total regarding if the shipping or taxes should be shown in the total
    /// </summary>
    private decimal GetTotal()
    {
        // Registration.Total is taken to already include shipping and tax, and each hidden part is
        // subtracted from it. Example: Total 120, shipping 10 and tax 8, with ShowShippingCosts
        // false and ShowTaxes true, gives 110.
        decimal total = Registration.Total;
        if(!ShowShippingCosts && Registration.Shipping?.Method != null)
        {
            total -= Registration.Shipping.Method.Price;
        }

        // A zero tax is subtracted as well, which leaves the total unchanged and matches the tax
        // row being hidden for zero.
        if (!ShowTaxes && Registration.Tax != null)
        {
            total -= Registration.Tax.Value;
        }

        return total;
    }
    #endregion
}
