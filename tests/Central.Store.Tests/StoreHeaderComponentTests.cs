/*
 * Checks the store header for anonymous and signed-in users, and checks that a signed-in user's
 * registration form takes the account email from their own record.
 */
using Bunit;
using Bratalor.Central.Store.BlazorApp.Razor.Common;
using Bratalor.Central.Store.BlazorApp.Razor.Registrations;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace Bratalor.Central.Store.Tests
{
    public class StoreHeaderComponentTests : StoreTestContext
    {
        [Fact]
        public async Task The_header_offers_sign_in_and_shows_the_signed_in_users_name()
        {
            var header = Render<StoreHeaderComponent>();
            Assert.Empty(header.FindAll(".account-user"));
            await header.Find(".signin-link").ClickAsync(new MouseEventArgs());
            // Sign-in navigates to the login route and passes the current page, URL-encoded, as
            // the return address.
            Assert.EndsWith("authentication/login?returnUrl=http%3A%2F%2Flocalhost%2F", CurrentUri);

            SignIn("user-jane", "Jane Doe");
            // A new header is rendered after SignIn rather than reading the first one again.
            var signedIn = Render<StoreHeaderComponent>();

            Assert.Contains("Jane Doe", signedIn.Find(".account-user").TextContent);
            Assert.Empty(signedIn.FindAll(".signin-link"));
        }

        [Fact]
        public void A_signed_in_user_registers_with_their_own_email_and_no_password()
        {
            SignIn("user-sam", "Sam Lee");

            var page = Render<RegistrationAccountInformationPage>(parameters => parameters.Add(p => p.Id, "reg-insights-new"));
            page.WaitForElement("#Email");

            // SignIn sets only a name and a sub claim, so the email here comes from the server's
            // user record for that id. The field is disabled, and no password field is rendered.
            Assert.Equal("sam.lee@example.com", page.Find("#Email").GetAttribute("value"));
            Assert.True(page.Find("#Email").HasAttribute("disabled"));
            Assert.Empty(page.FindAll("#Password"));
        }
    }
}
