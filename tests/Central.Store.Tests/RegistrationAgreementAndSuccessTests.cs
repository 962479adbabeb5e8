/*
 * Covers the terms step and the confirmation page that end registration. The agreement tests
 * render the terms component for a seeded registration, make the agreement checkbox usable by
 * scrolling, tick it and continue. They then check where navigation went and what the server
 * stored. The success tests read the confirmation page's text and order summary, and the last test
 * renders the summary component alone to see which amounts it adds to the total.
 */
using Bunit;
using Bratalor.Central.Store.BlazorApp.Razor.Registrations;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace Bratalor.Central.Store.Tests
{
    public class RegistrationAgreementAndSuccessTests : StoreTestContext
    {
        private IRenderedComponent<RegistrationTermsAndConditions> RenderAgreement(string registrationId)
        {
            var page = Render<RegistrationTermsAndConditions>(parameters => parameters.Add(p => p.Id, registrationId));
            // The terms arrive from the server before the block appears, so tests start only once
            // it is there.
            page.WaitForElement(".terms-conditions-block");
            return page;
        }

        [Fact]
        public async Task Agreeing_after_scrolling_records_the_agreement_and_goes_on_to_shipping()
        {
            var page = RenderAgreement("reg-compass-complete");
            Assert.Contains("Bratalor Compass Terms and Conditions", page.Find(".terms-conditions-block").InnerHtml);
            Assert.Contains("jane.doe@example.com", page.Markup);
            // Exactly two Change links lead back to earlier steps.
            Assert.Equal(2, page.FindAll("a.ps-2").Count(a => a.TextContent == "Change"));
            // Clears the stored flag on the server, so the final check can only pass if continuing
            // writes the agreement back.
            CentralCloudData.Registrations.Single(r => r.Id == "reg-compass-complete").TermsAgreed = false;
            // The checkbox stays disabled until the terms have been scrolled to the end.
            Assert.True(page.Find("#agreedToTerms").HasAttribute("disabled"));

            // The scroll-to-bottom button is one way to meet that rule; the next test uses the
            // scroll event instead.
            await page.Find(".btn-scroll-bottom").ClickAsync(new MouseEventArgs());
            await page.Find("#agreedToTerms").ChangeAsync(new ChangeEventArgs { Value = true });
            Assert.Equal("Continue to Shipping", page.Find("#termsBtnContinue").TextContent);
            await page.Find("#termsBtnContinue").ClickAsync(new MouseEventArgs());

            // A product that ships goes on to shipping after the agreement.
            page.WaitForAssertion(() => Assert.EndsWith("/registrations/reg-compass-complete/shipping", CurrentUri));
            Assert.True(CentralCloudData.Registrations.Single(r => r.Id == "reg-compass-complete").TermsAgreed);
        }

        [Fact]
        public async Task A_link_product_without_shipping_shows_terms_of_use_and_goes_on_to_payment()
        {
            var page = RenderAgreement("reg-link-new");
            Assert.Equal("Terms of Use", page.Find(".breadcrumb-item.active").TextContent);
            Assert.Contains("purchase terms of use", page.Markup);

            // The scroll handler asks JS whether the end was reached, and setting this result to
            // true makes a single scroll event count as reaching it.
            JSInterop.Setup<bool>("termsScrolledToEnd").SetResult(true);
            await page.Find(".terms-conditions-block").TriggerEventAsync("onscroll", EventArgs.Empty);
            await page.Find("#agreedToTerms").ChangeAsync(new ChangeEventArgs { Value = true });
            await page.Find("#termsBtnContinue").ClickAsync(new MouseEventArgs());

            // Without shipping, the next step after the agreement is payment.
            page.WaitForAssertion(() => Assert.EndsWith("/registrations/reg-link-new/payment", CurrentUri));
        }

        [Fact]
        public void The_success_page_shows_the_invoice_customer_shipping_card_and_totals()
        {
            var page = Render<RegistrationSuccessPage>(parameters => parameters.Add(p => p.Id, "reg-compass-complete"));
            page.WaitForElement(".confirmation");

            var text = page.Find(".registrations-flow").TextContent;
            Assert.Contains("Invoice #INV-100245", text);
            Assert.Contains("Thank you Jane Doe!", text);
            Assert.Contains("to activate your subscription", text);
            // The activation text and the app download text appear for different products, so this
            // page shows only the activation text.
            Assert.DoesNotContain("Download the App", text);
            Assert.Contains("Toronto, ON M5H 1J9", text);
            Assert.Contains("Pick Up", text);
            Assert.Contains("Hand Cradle Serial Number: HC-2048-7731", text);
            Assert.Equal("assets/images/cards/visa.png", page.Find(".card-type img").GetAttribute("src"));
            Assert.Contains("**** **** **** 4242", text);
            Assert.Contains("08/28", text);
            var summary = page.Find(".order-summary-block").TextContent;
            // The lines are item total, shipping, promotion discount, its label, tax and total:
            // 472.50 + 5.00 − 25.00 + 58.27 = 510.77 USD.
            foreach (var line in new[] { "472.50 USD", "5.00 USD", "- 25.00 USD", "PROMO - (SPRING25)", "58.27 USD", "510.77 USD" })
            {
                Assert.Contains(line, summary);
            }
        }

        [Fact]
        public void A_link_products_success_page_offers_the_apps_and_no_activation_or_zero_tax()
        {
            var page = Render<RegistrationSuccessPage>(parameters => parameters.Add(p => p.Id, "reg-link-complete"));
            page.WaitForElement(".confirmation");

            var text = page.Find(".registrations-flow").TextContent;
            Assert.Contains("Download the App", text);
            Assert.DoesNotContain("to activate your subscription", text);
            // No tax line appears in this summary, and the total row shows 49.00 CAD.
            Assert.DoesNotContain("Tax", page.Find(".order-summary-block").TextContent);
            Assert.Contains("49.00 CAD", page.Find(".checkout-total-row").TextContent);
        }

        [Fact]
        public void The_order_summary_leaves_the_shipping_and_tax_it_does_not_show_out_of_the_total()
        {
            // Takes the registration straight from the server's data, so the component can be
            // rendered with its parameters set directly.
            var registration = CentralCloudData.GetRegistration("reg-compass-complete", null);

            var summary = Render<RegistrationOrderSummaryComponent>(parameters => parameters
                .Add(p => p.Registration, registration)
                .Add(p => p.ShowShippingCosts, false)
                .Add(p => p.ShowTaxes, false));

            Assert.DoesNotContain("Shipping", summary.Markup);
            Assert.DoesNotContain("Tax", summary.Markup);
            // With shipping and tax hidden, neither is added: 472.50 − 25.00 = 447.50 USD instead
            // of 510.77 USD.
            Assert.Contains("447.50 USD", summary.Find(".checkout-total-row").TextContent);
            Assert.Contains("Monthly Subscription", summary.Markup);
        }
    }
}
