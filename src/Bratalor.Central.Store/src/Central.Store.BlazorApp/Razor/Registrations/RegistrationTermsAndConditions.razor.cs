/*
 * Renders the terms-acceptance step of a registration flow: a breadcrumb, an order summary,
 * account and referral details, the agreement body, an agreement checkbox, and a continue button.
 * On initialization it waits for the cascaded authentication state, then loads the view model with
 * the route Id and the user's id. While the view model reports loading, a spinner is shown in
 * place of the page. The checkbox stays disabled until the agreement has been scrolled to the
 * bottom, which is tracked through two JavaScript interop calls. The continue button also needs
 * the checkbox to be ticked. BuildRenderTree hands each section to a private Render method, and
 * all of them draw from one hand-numbered sequence space.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Bratalor.Central.Store.BlazorApp.Razor.Common;
using Bratalor.Central.Store.Domain;
using Bratalor.Central.Store.Domain.Common.Extensions;
using Bratalor.Central.Store.Domain.Registrations;
using PhoneFormatting = Bratalor.Central.Store.BlazorApp.Extensions.StringExtensions;

namespace Bratalor.Central.Store.BlazorApp.Razor.Registrations
{
    /// <summary>
    /// The route supplies the Id segment, and the page renders inside the store layout component.
    /// </summary>
    [Layout(typeof(StoreLayoutComponent))]
    [Route("/registrations/{Id}/agreement")]
    public class RegistrationTermsAndConditions : BaseComponent<RegistrationTermsAndConditionsViewModel>
    {
        /// <summary>
        /// Comes from the {Id} route segment and is used both for loading the view model and for
        /// building the links to sibling steps.
        /// </summary>
        [Parameter]
        public string Id { get; set; } = null!;

        /// <summary>
        /// Supplied by the cascading authentication provider and awaited first, so a user id is
        /// available before the view model loads.
        /// </summary>
        [CascadingParameter]
        public Task<AuthenticationState> AuthenticationStateTask { get; set; } = null!;

        /// <summary>
        /// Used to call the page-level JavaScript functions scrollToEnd and termsScrolledToEnd,
        /// which must exist in the browser for these calls to succeed.
        /// </summary>
        [Inject]
        private IJSRuntime JS { get; set; } = null!;

        /// <summary>
        /// The order matters: the user id taken from the resolved authentication state is needed by
        /// LoadAsync, so the state is awaited before the base initialization and the load.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var authenticationState = await AuthenticationStateTask;
            await base.OnInitializedAsync();
            await this.ViewModel.LoadAsync(this.Id, authenticationState.GetUserId());
        }

        /// <summary>
        /// Filled in by the element reference capture on the terms block during rendering, and
        /// passed to scrollToEnd so the script knows which element to scroll.
        /// </summary>
        private ElementReference TermsAndConditionsRef;
        /// <summary>
        /// Gates both the checkbox and the continue button. Once it becomes true, nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool IsTermsScrolledToBottom { get; set; }

        /// <summary>
        /// Runs when the "Scroll to bottom" button is clicked.
        /// </summary>
        private void ScrollToEnd()
        {
            // The interop call is not awaited, so the flag below is set straight away without
            // waiting for the browser to finish scrolling.
            this.JS.InvokeVoidAsync("scrollToEnd", TermsAndConditionsRef);
            this.IsTermsScrolledToBottom = true;
        }

        /// <summary>
        /// Runs on every scroll event of the terms block, and the event callback causes a
        /// re-render, which is how the checkbox becomes enabled.
        /// </summary>
        private async Task TermsScrolled()
        {
            // Once the bottom has been reached, later scroll events skip the interop round trip
            // entirely.
            if (!IsTermsScrolledToBottom)
            {
                this.IsTermsScrolledToBottom = await this.JS.InvokeAsync<bool>("termsScrolledToEnd");
            }
        }

        /// <summary>
        /// Picks the heading wording from the view model's isLinkPersonalBusiness flag. TermsText
        /// below holds the lowercase form for use in the middle of a sentence.
        /// </summary>
        private string TermsTitle => this.ViewModel.isLinkPersonalBusiness ? "Terms of Use" : "Terms and Conditions";

        private string TermsText => this.ViewModel.isLinkPersonalBusiness ? "terms of use" : "terms and conditions";

        /// <summary>
        /// Builds the link to another step of the same registration, for example Id "abc" with step
        /// "plan" gives "/registrations/abc/plan".
        /// </summary>
        private string RegistrationPath(string step) => $"/registrations/{this.Id}/{step}";

        /// <summary>
        /// Every builder call uses a literal sequence number, and the helper methods own fixed
        /// ranges (3–21, 26–42, 50–99, 101–162). Numbers must stay unique and stable per call site
        /// so the renderer can diff correctly between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "registrations-flow");
            builder.OpenElement(2, "div");
            RenderBreadcrumb(builder);
            // The page content and the spinner share one parent div, so only one of them is
            // present at a time.
            if (!this.ViewModel.IsLoading)
            {
                builder.OpenComponent<ShippingWarningComponent>(22);
                builder.AddAttribute(23, "SoftwareProductId", this.ViewModel.SoftwareProductId);
                builder.CloseComponent();

                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "d-md-flex justify-content-between");
                RenderOrderSummary(builder);

                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "col-md-6 order-md-1");
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "checkout");
                builder.OpenElement(48, "div");
                builder.AddAttribute(49, "class", "border rounded mb-3");
                RenderAccount(builder);
                RenderReferral(builder);
                builder.CloseElement();
                RenderAgreement(builder);
                RenderAgreementCheck(builder);
                RenderActions(builder);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenComponent<SpinnerComponent>(163);
                builder.CloseComponent();
            }
            builder.CloseElement();
            // Adds an empty panel after the inner wrapper closes, as its sibling inside the
            // registrations-flow container.
            builder.AddMarkupContent(164, "<div class=\"checkout-panel col-md-5\"></div>");
            builder.CloseElement();
        }

        /// <summary>
        /// Shows Plan and Account as links back to earlier steps, and marks the current step as
        /// active using TermsTitle.
        /// </summary>
        private void RenderBreadcrumb(RenderTreeBuilder builder)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-md-6 mb-3");
            builder.OpenElement(5, "ol");
            builder.AddAttribute(6, "class", "breadcrumb m-0 p-0");

            builder.OpenElement(7, "li");
            builder.AddAttribute(8, "class", "breadcrumb-item");
            builder.OpenElement(9, "a");
            builder.AddAttribute(10, "href", RegistrationPath("plan"));
            builder.AddContent(11, "Plan");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(13, "li");
            builder.AddAttribute(14, "class", "breadcrumb-item");
            builder.OpenElement(15, "a");
            builder.AddAttribute(16, "href", RegistrationPath("information"));
            builder.AddContent(17, "Account");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(19, "li");
            builder.AddAttribute(20, "class", "breadcrumb-item active");
            builder.AddContent(21, TermsTitle);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a collapsible accordion whose toggle link appears only at small widths. The
        /// summary component is added only when a registration is loaded, with shipping costs and
        /// taxes hidden.
        /// </summary>
        private void RenderOrderSummary(RenderTreeBuilder builder)
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "col-md-5 order-md-2 ps-md-3 ps-lg-4 ps-xl-5 order-summary-block");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "accordion custom-accordion store-aaccordion rounded bg-light");
            builder.AddAttribute(30, "id", "custom-accordion-one");
            builder.AddMarkupContent(31, "<a class=\"custom-accordion-title d-block d-md-none py-1 collapsed p-2\" data-bs-toggle=\"collapse\" href=\"#registrationSummary\" aria-expanded=\"true\" aria-controls=\"registrationSummary\">\n    Show Order Summary <i class=\"mdi mdi-chevron-down accordion-arrow\"></i></a>");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "id", "registrationSummary");
            builder.AddAttribute(34, "class", "collapse");
            builder.AddAttribute(35, "aria-labelledby", "Registration Summary");
            builder.AddAttribute(36, "data-bs-parent", "#custom-accordion-one");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "p-2 p-md-0");
            if (this.ViewModel.Registration is not null)
            {
                builder.OpenComponent<RegistrationOrderSummaryComponent>(39);
                builder.AddAttribute(40, "Registration", this.ViewModel.Registration);
                builder.AddAttribute(41, "ShowShippingCosts", false);
                builder.AddAttribute(42, "ShowTaxes", false);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Customer may be null here, so null-conditional access makes the email and name
        /// paragraphs render empty instead of throwing.
        /// </summary>
        private void RenderAccount(RenderTreeBuilder builder)
        {
            var customer = this.ViewModel.Registration?.Customer;

            builder.AddMarkupContent(50, "<div class=\"sub-header\"><i class=\"mdi mdi-account header-icon\"></i>\n    <h4 class=\"p-2 mb-0 header-text\">Account</h4></div>");
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "d-flex justify-content-between bg-light p-2");
            builder.OpenElement(53, "div");

            builder.OpenElement(54, "p");
            builder.AddAttribute(55, "class", "break-all mb-0");
            builder.AddContent(56, customer?.Email);
            builder.CloseElement();

            builder.OpenElement(58, "p");
            builder.AddAttribute(59, "class", "break-all mb-0");
            builder.AddContent(60, customer?.Name?.FirstName);
            builder.AddContent(61, " ");
            builder.AddContent(62, customer?.Name?.LastName);
            builder.CloseElement();

            builder.OpenElement(64, "p");
            builder.AddAttribute(65, "class", "break-all mb-0");
            // The phone formatter is called only when a customer exists; otherwise no content is
            // added.
            builder.AddContent(66, customer is null ? null : PhoneFormatting.FormatAsPhoneNumber(customer.Phone));
            builder.CloseElement();

            // The credentials paragraph appears only when the customer has medical credentials.
            if (customer?.MedicalCredentials is not null)
            {
                builder.OpenElement(67, "p");
                builder.AddAttribute(68, "class", "break-all mb-0");
                builder.AddContent(69, customer.MedicalCredentials.Name);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(71, "a");
            builder.AddAttribute(72, "href", RegistrationPath("information"));
            builder.AddAttribute(73, "class", "ps-2");
            builder.AddContent(74, "Change");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits nothing at all when the registration has no referral, so the section header is
        /// also omitted.
        /// </summary>
        private void RenderReferral(RenderTreeBuilder builder)
        {
            var referral = this.ViewModel.Registration?.Referral;
            if (referral is null)
            {
                return;
            }

            builder.AddMarkupContent(75, "<div class=\"sub-header\"><i class=\"mdi mdi-account-multiple-plus header-icon\"></i>\n    <h4 class=\"p-2 mb-0 header-text\">Referral Information</h4></div>");
            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "d-flex justify-content-between bg-light p-2");
            builder.OpenElement(78, "div");

            builder.OpenElement(79, "p");
            builder.AddAttribute(80, "class", "break-all mb-0");
            builder.AddContent(81, referral.Email);
            builder.CloseElement();

            builder.OpenElement(83, "p");
            builder.AddAttribute(84, "class", "break-all mb-0");
            builder.AddContent(85, referral.Name?.FirstName);
            builder.AddContent(86, " ");
            builder.AddContent(87, referral.Name?.LastName);
            builder.CloseElement();

            builder.OpenElement(89, "p");
            builder.AddAttribute(90, "class", "break-all mb-0");
            builder.AddContent(91, PhoneFormatting.FormatAsPhoneNumber(referral.Phone));
            builder.CloseElement();

            // The code line is added only when a referral code is present.
            if (referral.ReferralCode != null)
            {
                builder.OpenElement(92, "p");
                builder.AddAttribute(93, "class", "break-all mb-0");
                builder.AddContent(94, "Referral Code : ");
                builder.AddContent(95, referral.ReferralCode);
                builder.CloseElement();
            }
            builder.CloseElement();

            // The Change link appears only when Source differs from its type's default value.
            if (referral.Source != default)
            {
                builder.OpenElement(96, "a");
                builder.AddAttribute(97, "href", RegistrationPath("information"));
                builder.AddAttribute(98, "class", "ps-2");
                builder.AddContent(99, "Change");
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Renders the heading, the scroll-to-bottom button, and the scrollable terms block. The
        /// block's scroll event calls TermsScrolled, and its element reference is what ScrollToEnd
        /// scrolls.
        /// </summary>
        private void RenderAgreement(RenderTreeBuilder builder)
        {
            builder.OpenElement(101, "div");
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "d-sm-flex justify-content-between scroll-bottom-section mb-3");

            builder.OpenElement(104, "div");
            builder.AddAttribute(105, "class", "me-sm-2");
            builder.OpenElement(106, "h4");
            builder.AddAttribute(107, "class", "fw-bold mb-1");
            builder.AddContent(108, "BRATALOR product purchase ");
            builder.AddContent(109, TermsText);
            builder.CloseElement();
            builder.OpenElement(111, "p");
            builder.AddAttribute(112, "class", "mb-2 mb-sm-0");
            builder.AddContent(113, "Please read and accept the ");
            builder.AddContent(114, TermsText);
            builder.AddContent(115, " below");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(117, "div");
            builder.AddAttribute(118, "class", "d-flex d-sm-block justify-content-end");
            builder.OpenElement(119, "button");
            builder.AddAttribute(120, "class", "btn btn-primary btn-scroll-bottom");
            builder.AddAttribute(121, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ScrollToEnd));
            builder.AddMarkupContent(122, "<i class=\"uil uil-angle-double-down font-18\"></i> ");
            builder.AddMarkupContent(123, "<span>Scroll to bottom</span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "class", "terms-conditions-block");
            builder.AddAttribute(127, "onscroll", EventCallback.Factory.Create<System.EventArgs>(this, TermsScrolled));
            // Stores the rendered element in TermsAndConditionsRef, replacing the previous
            // reference on each render.
            builder.AddElementReferenceCapture(128, value => TermsAndConditionsRef = value);
            if (this.ViewModel.Agreement is not null)
            {
                // Casting to MarkupString makes the agreement body render as raw HTML instead of
                // escaped text.
                builder.AddContent(129, (MarkupString)this.ViewModel.Agreement.Body);
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The checkbox is disabled until IsTermsScrolledToBottom is true, and it is two-way bound
        /// to the view model's isTermsAgreed.
        /// </summary>
        private void RenderAgreementCheck(RenderTreeBuilder builder)
        {
            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "class", "mb-3");
            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "form-check");

            builder.OpenElement(135, "input");
            builder.AddAttribute(136, "disabled", !IsTermsScrolledToBottom);
            builder.AddAttribute(137, "type", "checkbox");
            builder.AddAttribute(138, "class", "form-check-input");
            builder.AddAttribute(139, "id", "agreedToTerms");
            builder.AddAttribute(140, "checked", BindConverter.FormatValue(this.ViewModel.isTermsAgreed));
            // The binder writes the checked state back into isTermsAgreed on each change, which
            // re-renders and re-evaluates the continue button's disabled state.
            builder.AddAttribute(141, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => this.ViewModel.isTermsAgreed = value, this.ViewModel.isTermsAgreed));
            // Tells the renderer that the browser itself updates the checked attribute, so the
            // rendered value stays in sync with user clicks.
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();

            builder.OpenElement(143, "label");
            builder.AddAttribute(144, "class", "form-check-label");
            builder.AddAttribute(145, "for", "agreedToTerms");
            builder.AddContent(146, "I have read and agree to the ");
            builder.AddContent(147, TermsTitle);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders the continue button that calls the view model's AgreeToTermsAsync, plus a link
        /// back to the account step.
        /// </summary>
        private void RenderActions(RenderTreeBuilder builder)
        {
            builder.OpenElement(149, "div");
            builder.AddAttribute(150, "class", "d-flex align-items-center pb-4");

            builder.OpenElement(151, "button");
            builder.AddAttribute(152, "class", "btn btn-primary mb-2 mb-lg-0");
            builder.AddAttribute(153, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.ViewModel.AgreeToTermsAsync));
            builder.AddAttribute(154, "id", "termsBtnContinue");
            // Both conditions must hold for the button to enable: for example, agreed but not yet
            // scrolled gives true || false, so the button stays disabled.
            builder.AddAttribute(155, "disabled", !this.ViewModel.isTermsAgreed || !IsTermsScrolledToBottom);
            builder.AddContent(156, "Continue to ");
            // The next step's name comes from the registration's ShippingRequired flag, switching
            // between Shipping and Payment.
            builder.AddContent(157, this.ViewModel.Registration.ShippingRequired ? "Shipping" : "Payment");
            builder.CloseElement();

            builder.OpenElement(159, "a");
            builder.AddAttribute(160, "href", RegistrationPath("information"));
            builder.AddAttribute(161, "class", "ps-2");
            builder.AddContent(162, "Return to Account");
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
