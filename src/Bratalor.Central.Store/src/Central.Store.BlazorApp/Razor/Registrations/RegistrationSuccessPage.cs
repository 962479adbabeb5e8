#pragma warning disable 1591

namespace Bratalor.Central.Store.BlazorApp.Razor.Registrations {
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
    using Microsoft.JSInterop;
    using Radzen;
    using Bratalor.Central.Store.BlazorApp.Razor.Common;
    using Bratalor.Central.Store.Domain.Common.ViewModels;
    using Bratalor.Central.Store.BlazorApp.Extensions;
    using Bratalor.Central.Store.Domain.Common.Extensions;

    /// <summary>
    /// Maps the page to a route with one captured segment, so /registrations/abc/success sets Id to
    /// "abc", and renders it inside StoreLayoutComponent. ViewModel is not declared in this class,
    /// so it comes from BaseComponent, whose generic argument is the registration success view
    /// model type.
    /// </summary>
    [Microsoft.AspNetCore.Components.RouteAttribute("/registrations/{id}/success")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(StoreLayoutComponent))]
    public class RegistrationSuccessPage  : BaseComponent<Bratalor.Central.Store.Domain.Registrations.RegistrationSuccessPageViewModel> {
        /// <summary>
        /// The router fills this from the {id} segment before initialization runs. The template has
        /// no constraint, so any segment text reaches LoadAsync as it is.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public string Id { get; set; }

        /// <summary>
        /// The base initialization is awaited to completion before the load starts, so ViewModel is
        /// only touched after it finishes. Blazor renders once when this method first yields and
        /// again when it completes, so BuildRenderTree can run before the data is in place. This
        /// class calls LoadAsync only here, and Blazor runs initialization once per component
        /// instance.
        /// </summary>
        protected override async global::System.Threading.Tasks.Task OnInitializedAsync() {
            await base.OnInitializedAsync();
            await ViewModel.LoadAsync(Id);
        }
        #pragma warning restore 1998
        /// <summary>
        /// Rebuilds the page from the view model on each render. The first integer in every builder
        /// call is a sequence number that Blazor's diff uses to match frames between renders. The
        /// numbers are fixed per call site and rise through the method, and numbers inside if
        /// blocks stay reserved when a block is skipped. New markup needs numbers that keep this
        /// order. Each OpenElement or OpenComponent must be matched by its Close call in nesting
        /// order.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) {
            // Most of the body reads Registration and its nested members with plain member access,
            // so the body is only built once IsLoading is false. The else branch shows a spinner
            // instead.
            if (!ViewModel.IsLoading) {
                // The warning component gets the product id and is emitted ahead of the
                // registrations-flow wrapper, so it sits at the top of the page. What it displays
                // is decided inside that component.
                __builder.OpenComponent<Bratalor.Central.Store.BlazorApp.Razor.Common.ShippingWarningComponent>(0);
                __builder.AddAttribute(1, "SoftwareProductId", 
#nullable restore
#line 58 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                              ViewModel.SoftwareProductId

#line default
#line hidden
#nullable disable
                );
                __builder.CloseComponent();
                // Outer wrapper. It and the unnamed div opened next stay open until the last
                // CloseElement calls of this branch, enclosing both the header column and the
                // two-column row.
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "class", "registrations-flow");
                __builder.OpenElement(4, "div");
                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "class", "col-md-6 mb-3");
                __builder.OpenElement(7, "p");
                __builder.AddAttribute(8, "class", "break-all mb-1");
                // The literal prefix and the invoice number are separate text frames that render
                // side by side, so an invoice number of 1042 shows as "Invoice #1042".
                __builder.AddContent(9, "Invoice #");
                __builder.AddContent(10, 
#nullable restore
#line 63 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                    ViewModel.Registration.ProcessInfo.InvoiceNumber

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddMarkupContent(11, "\n                ");
                __builder.OpenElement(12, "h4");
                __builder.AddAttribute(13, "class", "break-all mb-0 fw-bold");
                // The greeting is built from four frames: the literal, the first name, a space and
                // the last name, followed by "!". First name A and last name B render as "Thank
                // you A B!".
                __builder.AddContent(14, "Thank you ");
                __builder.AddContent(15, 
#nullable restore
#line 65 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                              ViewModel.Registration.Customer.Name.FirstName

#line default
#line hidden
#nullable disable
                );
                __builder.AddContent(16, " ");
                __builder.AddContent(17, 
#nullable restore
#line 65 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                               ViewModel.Registration.Customer.Name.LastName

#line default
#line hidden
#nullable disable
                );
                __builder.AddContent(18, "!");
                __builder.CloseElement();
#nullable restore
#line 66 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                     // The activation prompt is added only when the view model reports that the
                     // product needs activation. Its link opens in a new tab.
                     if (ViewModel.IsActivationRequiredForSoftwareProduct)
                    {

#line default
#line hidden
#nullable disable
                    __builder.AddMarkupContent(19, "<p class=\"break-all mb-1 mt-1\"><a href=\"https://licensing.example/activate-license\" target=\"_blank\">Click here</a> to activate your subscription.</p>");
#nullable restore
#line 68 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                    }

#line default
#line hidden
#nullable disable
                // Closes the header column opened with sequence 5, so the row that follows becomes
                // its sibling inside the inner wrapper.
                __builder.CloseElement();
                __builder.AddMarkupContent(20, "\n            ");
                // Row holding the order summary and the details column. From the md breakpoint up
                // it becomes a flex row, and order-md-2 on the summary against order-md-1 on the
                // details places the summary on the right, even though it comes first in the
                // markup.
                __builder.OpenElement(21, "div");
                __builder.AddAttribute(22, "class", "d-md-flex justify-content-between");
                __builder.OpenElement(23, "div");
                __builder.AddAttribute(24, "class", "col-md-5 order-md-2 ps-md-3 ps-lg-4 ps-xl-5 order-summary-block");
                __builder.OpenElement(25, "div");
                __builder.AddAttribute(26, "class", "accordion custom-accordion store-aaccordion rounded bg-light");
                __builder.AddAttribute(27, "id", "custom-accordion-one");
                // The toggle link has d-md-none, so it is hidden from the md breakpoint up. Below
                // that breakpoint a click toggles the #registrationSummary panel through
                // Bootstrap's collapse plugin, driven by data-bs-toggle and href.
                __builder.AddMarkupContent(28, "<a class=\"custom-accordion-title d-block d-md-none py-1 collapsed p-2\" data-bs-toggle=\"collapse\" href=\"#registrationSummary\" aria-expanded=\"true\" aria-controls=\"registrationSummary\">\n                            Show Order Summary <i class=\"mdi mdi-chevron-down accordion-arrow\"></i></a>\n                        ");
                // Collapsible panel that the link above targets. data-bs-parent ties it to the
                // accordion container, so Bootstrap closes any other open panel in that container
                // when this one opens.
                __builder.OpenElement(29, "div");
                __builder.AddAttribute(30, "id", "registrationSummary");
                __builder.AddAttribute(31, "class", "collapse");
                __builder.AddAttribute(32, "aria-labelledby", "Registration Summary");
                __builder.AddAttribute(33, "data-bs-parent", "#custom-accordion-one");
                __builder.OpenElement(34, "div");
                __builder.AddAttribute(35, "class", "p-2 p-md-0");
                // The summary gets the whole Registration object with ShowShippingCosts and
                // ShowTaxes both fixed to true. How those amounts are laid out is left to
                // RegistrationOrderSummaryComponent.
                __builder.OpenComponent<RegistrationOrderSummaryComponent>(36);
                __builder.AddAttribute(37, "Registration", 
#nullable restore
#line 80 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                      ViewModel.Registration

#line default
#line hidden
#nullable disable
                );
                __builder.AddAttribute(38, "ShowShippingCosts", 
#nullable restore
#line 80 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                                                               true

#line default
#line hidden
#nullable disable
                );
                __builder.AddAttribute(39, "ShowTaxes", 
#nullable restore
#line 80 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                       true

#line default
#line hidden
#nullable disable
                );
                __builder.CloseComponent();
                // These four closes end, in order, the padding div, the collapse panel, the
                // accordion container and the summary column.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(40, "\n                ");
                // Details column. Everything from the download section to the payment box nests
                // inside it.
                __builder.OpenElement(41, "div");
                __builder.AddAttribute(42, "class", "col-md-6 order-md-1 store-success");
#nullable restore
#line 87 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                 // The app download section appears only when the product id equals one of these
                 // two literals exactly. C# string == compares ordinally and with case, so another
                 // casing or any other id skips the section.
                 if (ViewModel.SoftwareProductId == "link_business" || ViewModel.SoftwareProductId == "link_personal")
                {

#line default
#line hidden
#nullable disable
                __builder.OpenElement(43, "div");
                __builder.AddAttribute(44, "class", "app-download-section mb-3");
                __builder.OpenElement(45, "p");
                __builder.AddAttribute(46, "class", "mb-2");
                // The sentence is split into a text frame, a bold span holding the email and a
                // closing ")." frame. The email expression uses ?., so a null Customer does not
                // throw at this point.
                __builder.AddContent(47, "Download the App using the links below and log in using your BRATALOR ID (");
                __builder.OpenElement(48, "span");
                __builder.AddAttribute(49, "class", "fw-bold");
                __builder.AddContent(50, 
#nullable restore
#line 91 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                       ViewModel.Registration.Customer?.Email

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddContent(51, ").");
                __builder.CloseElement();
                __builder.AddMarkupContent(52, "\n                            ");
                // Each store badge links out in a new tab. The relative image paths resolve
                // against the page's base URL.
                __builder.AddMarkupContent(53, "<div class=\"mb-1\"><a href=\"https://apps.apple.com/app/idYOUR_APP_STORE_ID\" target=\"_blank\"><img src=\"assets/images/app-store-image.png\" alt=\"App Store\"></a></div>\n                            ");
                __builder.AddMarkupContent(54, "<div><a href=\"https://play.google.com/store/apps/details?id=YOUR_PLAY_STORE_PACKAGE_ID\" target=\"_blank\"><img src=\"assets/images/play-store-image.png\" alt=\"Google Play Store\"></a></div>");
                __builder.CloseElement();
#nullable restore
#line 94 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                }

#line default
#line hidden
#nullable disable
                // The confirmation container holds the account box, the optional referral box, the
                // optional shipping box and the payment box, in that order. It stays open until
                // the closing run at the end of the branch.
                __builder.OpenElement(55, "div");
                __builder.AddAttribute(56, "class", "confirmation");
                __builder.OpenElement(57, "div");
                __builder.AddAttribute(58, "class", "border rounded mb-3");
                __builder.AddMarkupContent(59, "<div class=\"sub-header\"><i class=\"mdi mdi-account header-icon\"></i>\n                                <h4 class=\"p-2 mb-0 header-text\">Account</h4></div>\n                            ");
                __builder.OpenElement(60, "div");
                __builder.AddAttribute(61, "class", "bg-light rounded p-2");
                __builder.OpenElement(62, "p");
                __builder.AddAttribute(63, "class", "break-all mb-0");
                // Unlike the download section, the account box reads Customer, Customer.Name and
                // Customer.Phone with plain member access. It therefore depends on LoadAsync
                // having set all of them.
                __builder.AddContent(64, 
#nullable restore
#line 101 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                   ViewModel.Registration.Customer.Email

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddMarkupContent(65, "\n                                ");
                __builder.OpenElement(66, "p");
                __builder.AddAttribute(67, "class", "break-all mb-0");
                __builder.AddContent(68, 
#nullable restore
#line 102 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                   ViewModel.Registration.Customer.Name.FirstName

#line default
#line hidden
#nullable disable
                );
                __builder.AddContent(69, " ");
                __builder.AddContent(70, 
#nullable restore
#line 102 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                 ViewModel.Registration.Customer.Name.LastName

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddMarkupContent(71, "\n                                ");
                __builder.OpenElement(72, "p");
                __builder.AddAttribute(73, "class", "break-all mb-0");
                // The phone text goes through the FormatAsPhoneNumber extension instead of being
                // shown raw. The same helper formats the referral and shipping phones further
                // down.
                __builder.AddContent(74, 
#nullable restore
#line 103 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                   ViewModel.Registration.Customer.Phone.FormatAsPhoneNumber()

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
#nullable restore
#line 104 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                 // The credentials line depends only on a non-null
                                 // MedicalCredentials object. An object whose Name is empty still
                                 // produces an empty paragraph.
                                 if (ViewModel.Registration.Customer.MedicalCredentials != null)
                                {

#line default
#line hidden
#nullable disable
                __builder.OpenElement(75, "p");
                __builder.AddAttribute(76, "class", "break-all mb-0");
                __builder.AddContent(77, 
#nullable restore
#line 106 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                     ViewModel.Registration.Customer.MedicalCredentials.Name

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
#nullable restore
#line 107 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                }

#line default
#line hidden
#nullable disable
                // Closes the light inner box and then the bordered account box, which returns the
                // builder to the confirmation container.
                __builder.CloseElement();
                __builder.CloseElement();
#nullable restore
#line 110 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                 // The referral box is built only when Referral is non-null. The ?. chains inside
                 // repeat that guard, so a missing Name gives a null value rather than an
                 // exception.
                 if (ViewModel.Registration?.Referral != null)
                {

#line default
#line hidden
#nullable disable
                __builder.OpenElement(78, "div");
                __builder.AddAttribute(79, "class", "border rounded mb-3");
                __builder.AddMarkupContent(80, "<div class=\"sub-header\"><i class=\"mdi mdi-account-multiple-plus header-icon\"></i>\n                                    <h4 class=\"p-2 mb-0 header-text\">Referral Information</h4></div>\n                                ");
                __builder.OpenElement(81, "div");
                __builder.AddAttribute(82, "class", "d-flex justify-content-between bg-light p-2");
                __builder.OpenElement(83, "div");
                __builder.OpenElement(84, "p");
                __builder.AddAttribute(85, "class", "break-all mb-0");
                __builder.AddContent(86, 
#nullable restore
#line 115 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                       ViewModel.Registration?.Referral?.Email

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddMarkupContent(87, "\n                                        ");
                __builder.OpenElement(88, "p");
                __builder.AddAttribute(89, "class", "break-all mb-0");
                __builder.AddContent(90, 
#nullable restore
#line 116 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                       ViewModel.Registration?.Referral?.Name?.FirstName

#line default
#line hidden
#nullable disable
                );
                __builder.AddContent(91, " ");
                __builder.AddContent(92, 
#nullable restore
#line 116 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                     ViewModel.Registration?.Referral?.Name?.LastName

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddMarkupContent(93, "\n                                        ");
                __builder.OpenElement(94, "p");
                __builder.AddAttribute(95, "class", "break-all mb-0");
                // With ?. the whole chain, including the FormatAsPhoneNumber call, is skipped when
                // Registration or Referral is null. When Referral exists, the extension is called
                // on Phone even if Phone itself is null.
                __builder.AddContent(96, 
#nullable restore
#line 117 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                       ViewModel.Registration?.Referral?.Phone.FormatAsPhoneNumber()

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
#nullable restore
#line 118 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                         // The condition checks only for null. An empty
                                         // ReferralCode still prints the "Referral Code : " label
                                         // with nothing after it.
                                         if (ViewModel.Registration?.Referral?.ReferralCode != null)
                                        {

#line default
#line hidden
#nullable disable
                __builder.OpenElement(97, "p");
                __builder.AddAttribute(98, "class", "break-all mb-0");
                __builder.AddContent(99, "Referral Code : ");
                __builder.AddContent(100, 
#nullable restore
#line 120 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                          ViewModel.Registration?.Referral?.ReferralCode

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
#nullable restore
#line 121 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                        }

#line default
#line hidden
#nullable disable
                // These three closes end the inner column, the flex row and the bordered referral
                // box.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
#nullable restore
#line 125 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                }

#line default
#line hidden
#nullable disable
#nullable restore
#line 126 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                 // The shipping box appears only when Shipping is non-null. Inside it, Method,
                 // Address and Phone are read without further checks.
                 if (ViewModel.Registration.Shipping != null)
                {

#line default
#line hidden
#nullable disable
                __builder.OpenElement(101, "div");
                __builder.AddAttribute(102, "class", "border rounded mb-3");
                __builder.AddMarkupContent(103, "<div class=\"sub-header\"><i class=\"mdi mdi-truck header-icon\"></i>\n                                    <h4 class=\"p-2 mb-0 header-text\">Shipping</h4></div>\n                                ");
                __builder.OpenElement(104, "div");
                __builder.AddAttribute(105, "class", "bg-light rounded p-2");
                __builder.OpenElement(106, "div");
                __builder.OpenElement(107, "p");
                __builder.AddAttribute(108, "class", "break-all mb-0");
                __builder.AddContent(109, 
#nullable restore
#line 132 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                       ViewModel.Registration.Shipping.Addressee

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddMarkupContent(110, "\n                                        ");
                // Address layout is handed to AddressViewerComponent, the same component the
                // payment box uses for the billing address.
                __builder.OpenComponent<Bratalor.Central.Store.BlazorApp.Razor.Common.AddressViewerComponent>(111);
                __builder.AddAttribute(112, "Address", 
#nullable restore
#line 133 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                               ViewModel.Registration.Shipping.Address

#line default
#line hidden
#nullable disable
                );
                __builder.CloseComponent();
                __builder.AddMarkupContent(113, "\n                                        ");
                __builder.OpenElement(114, "p");
                __builder.AddAttribute(115, "class", "break-all mb-0");
                __builder.AddContent(116, 
#nullable restore
#line 134 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                       ViewModel.Registration.Shipping.Phone.FormatAsPhoneNumber()

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddMarkupContent(117, "\n                                        ");
                __builder.OpenElement(118, "p");
                __builder.AddAttribute(119, "class", "break-all mb-0");
                // The method name comes from FormatShippingMethodName and is followed by a space
                // and a bold price. AddCurrency receives the registration's Currency, so the price
                // carries the order's own currency rather than a fixed one.
                __builder.AddContent(120, 
#nullable restore
#line 135 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                       ViewModel.Registration.Shipping.Method.FormatShippingMethodName()

#line default
#line hidden
#nullable disable
                );
                __builder.AddContent(121, " ");
                __builder.OpenElement(122, "span");
                __builder.AddAttribute(123, "class", "fw-bold");
                __builder.AddContent(124, 
#nullable restore
#line 135 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                                            ViewModel.Registration.Shipping.Method.Price.AddCurrency(ViewModel.Registration.Currency)

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.CloseElement();
#nullable restore
#line 137 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                         // The serial line needs both a pick-up method and a
                                         // serial that is neither null nor empty. A delivered
                                         // order, or a pick-up order with a blank serial, shows
                                         // nothing here.
                                         if(ViewModel.Registration.Shipping.Method.PickUp && !string.IsNullOrEmpty(ViewModel.Registration.Shipping.HandCradleSerialNumber))
                                        {

#line default
#line hidden
#nullable disable
                __builder.OpenElement(125, "p");
                __builder.AddAttribute(126, "class", "break-all mb-0");
                __builder.AddContent(127, "Hand Cradle Serial Number: ");
                __builder.AddContent(128, 
#nullable restore
#line 139 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                        ViewModel.Registration.Shipping.HandCradleSerialNumber

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
#nullable restore
#line 140 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                        }

#line default
#line hidden
#nullable disable
                // These three closes end the inner div, the light box and the bordered shipping
                // box.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
#nullable restore
#line 143 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                }

#line default
#line hidden
#nullable disable
                // The payment box is not conditional, so every loaded registration must carry
                // ProcessInfo.CreditCardSummary with a card type, masked number, expiry, names and
                // billing address.
                __builder.OpenElement(129, "div");
                __builder.AddAttribute(130, "class", "border rounded mb-3");
                __builder.AddMarkupContent(131, "<div class=\"sub-header\"><i class=\"mdi mdi-credit-card header-icon\"></i>\n                                <h4 class=\"p-2 mb-0 header-text\">Payment</h4></div>\n                            ");
                __builder.OpenElement(132, "div");
                __builder.AddAttribute(133, "class", "bg-light rounded p-2 pt-1");
                __builder.OpenElement(134, "div");
                __builder.AddAttribute(135, "class", "d-flex align-items-center");
                __builder.OpenElement(136, "div");
                __builder.AddAttribute(137, "class", "card-type");
                __builder.OpenElement(138, "img");
                // The image path comes from the GetCardImage extension on the card type. The alt
                // text is the fixed string "CardType".
                __builder.AddAttribute(139, "src", 
#nullable restore
#line 151 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                          ViewModel.Registration.ProcessInfo.CreditCardSummary.CardType.GetCardImage()

#line default
#line hidden
#nullable disable
                );
                __builder.AddAttribute(140, "alt", "CardType");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(141, "\n                                    ");
                __builder.OpenElement(142, "div");
                __builder.AddAttribute(143, "class", "card-details ms-2");
                __builder.OpenElement(144, "p");
                __builder.AddAttribute(145, "class", "break-all mb-0");
                __builder.AddContent(146, 
#nullable restore
#line 153 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                   ViewModel.Registration.ProcessInfo.CreditCardSummary.MaskedCardNumber

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddMarkupContent(147, "\n                                        ");
                __builder.OpenElement(148, "p");
                __builder.AddAttribute(149, "class", "break-all mb-0");
                // Expiry is shown as MM/YY. The month uses the "00" custom format to pad to two
                // digits, and the year's text has its first two characters removed, so month 3 and
                // year 2027 give "03/27". Year text shorter than two characters makes
                // string.Remove throw ArgumentOutOfRangeException.
                __builder.AddContent(150, 
#nullable restore
#line 154 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                   ViewModel.Registration.ProcessInfo.CreditCardSummary.ExpirationMonth.ToString("00")

#line default
#line hidden
#nullable disable
                );
                __builder.AddContent(151, "/");
                __builder.AddContent(152, 
#nullable restore
#line 154 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                                                               ViewModel.Registration.ProcessInfo.CreditCardSummary.ExpirationYear.ToString().Remove(0, 2)

#line default
#line hidden
#nullable disable
                );
                // Closes the expiry paragraph, then the card details column, the card row and the
                // first light box. The payment box stays open for the cardholder section.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(153, "\n                            ");
                __builder.OpenElement(154, "div");
                __builder.AddAttribute(155, "class", "bg-light rounded p-2 pt-1");
                __builder.OpenElement(156, "div");
                __builder.OpenElement(157, "p");
                __builder.AddAttribute(158, "class", "break-all mb-0");
                // The cardholder name is read from the card summary, not from the customer, so it
                // can differ from the name shown in the account box.
                __builder.AddContent(159, 
#nullable restore
#line 160 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                   ViewModel.Registration.ProcessInfo.CreditCardSummary.FirstName

#line default
#line hidden
#nullable disable
                );
                __builder.AddContent(160, " ");
                __builder.AddContent(161, 
#nullable restore
#line 160 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                                 ViewModel.Registration.ProcessInfo.CreditCardSummary.LastName

#line default
#line hidden
#nullable disable
                );
                __builder.CloseElement();
                __builder.AddMarkupContent(162, "\n                                    ");
                __builder.OpenComponent<Bratalor.Central.Store.BlazorApp.Razor.Common.AddressViewerComponent>(163);
                __builder.AddAttribute(164, "Address", 
#nullable restore
#line 161 "C:\Users\dev\Documents\Software\BratalorCentralStore\Bratalor.Central.Store.BlazorApp\Razor\Registrations\RegistrationSuccessPage.razor"
                                                                                               ViewModel.Registration.ProcessInfo.CreditCardSummary.BillingAddress

#line default
#line hidden
#nullable disable
                );
                __builder.CloseComponent();
                // These eight closes end, in order, the cardholder inner div, the cardholder box,
                // the payment box, the confirmation container, the details column, the two-column
                // row, the inner wrapper and the outer registrations-flow div.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                // Adds an empty checkout-panel div as raw markup after the outer wrapper has
                // closed, so it sits beside registrations-flow rather than inside it.
                __builder.AddMarkupContent(165, "\n    <div class=\"checkout-panel col-md-5\"></div>");
            } else {
                // The spinner is the only output while IsLoading is true. Its sequence number 166
                // comes after every number used in the if branch, so the two branches never share
                // a number.
                __builder.OpenComponent<Bratalor.Central.Store.BlazorApp.Razor.Common.SpinnerComponent>(166);
                __builder.CloseComponent();
            }
        }
    }
}
#pragma warning restore 1591
