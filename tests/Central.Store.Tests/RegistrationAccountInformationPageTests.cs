/*
 * Covers the account information step of registration, both through the rendered page and by
 * driving its view model directly. LoadAsync resolves the view model from the context's services,
 * loads a seeded registration from the in-process server and fills in values that pass for the
 * plainest product, so each test changes only the fields it is about. After SaveAsync, Stored
 * reads the registration back from the server's data: a null Customer there means the save was
 * held back, and a filled one means it went through. Rules that depend on the product are checked
 * through the Is...Required flags that a save attempt raises.
 */
using System.ComponentModel.DataAnnotations;
using Bunit;
using Bratalor.Central.Cloud.Domain.Common.Models;
using Bratalor.Central.Cloud.Domain.Registration.Models;
using Bratalor.Central.Store.BlazorApp.Extensions;
using Bratalor.Central.Store.BlazorApp.Razor.Registrations;
using Bratalor.Central.Store.Domain.Registrations;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace Bratalor.Central.Store.Tests
{
    public class RegistrationAccountInformationPageTests : StoreTestContext
    {
        /// <summary>
        /// Sets the phone validity flag directly instead of going through the phone input. It also
        /// gives the password and its confirmation the same value so that they match.
        /// </summary>
        private async Task<RegistrationAccountInformationPageViewModel> LoadAsync(string registrationId, string userId = null)
        {
            var viewModel = Services.GetRequiredService<RegistrationAccountInformationPageViewModel>();
            await viewModel.LoadAsync(registrationId, userId, "America/Toronto");
            viewModel.Email = "new.customer@example.com";
            viewModel.FirstName = "New";
            viewModel.LastName = "Customer";
            viewModel.Phone = "(555) 123-4567";
            viewModel.IsValidPhoneNumber = true;
            viewModel.Password = viewModel.ConfirmPassword = "Password1";
            return viewModel;
        }

        /// <summary>
        /// Single throws if the seeded data holds no registration, or more than one, with that id,
        /// so a mistyped id fails instead of passing quietly.
        /// </summary>
        private RegistrationModel Stored(string registrationId) => CentralCloudData.Registrations.Single(r => r.Id == registrationId);

        [Fact]
        public async Task A_new_customer_fills_the_form_and_goes_on_to_the_agreement()
        {
            // Goes through the real form: each field gets a change event, and the phone gets an
            // input event on the tel field.
            var page = Render<RegistrationAccountInformationPage>(parameters => parameters.Add(p => p.Id, "reg-insights-new"));
            page.WaitForElement("#Email");

            await page.Find("#Email").ChangeAsync(new ChangeEventArgs { Value = "new.customer@example.com" });
            await page.Find("#FirstName").ChangeAsync(new ChangeEventArgs { Value = "New" });
            await page.Find("#LastName").ChangeAsync(new ChangeEventArgs { Value = "Customer" });
            await page.Find("input[type=tel]").InputAsync(new ChangeEventArgs { Value = "555 123 4567" });
            await page.Find("#Password").ChangeAsync(new ChangeEventArgs { Value = "Password1" });
            await page.Find("#ConfirmPassword").ChangeAsync(new ChangeEventArgs { Value = "Password1" });
            // For this product the submit button names Terms and Conditions; the link product's
            // wording is checked in the referral test.
            Assert.Equal("Continue to Terms and Conditions", page.Find("button[type=submit]").TextContent.Trim());
            await page.Find("form").SubmitAsync(EventArgs.Empty);

            // Submitting is checked for three effects: navigation to the agreement step, the
            // customer saved on the registration, and a user account created with that email.
            page.WaitForAssertion(() => Assert.EndsWith("/registrations/reg-insights-new/agreement", CurrentUri));
            var customer = Stored("reg-insights-new").Customer;
            Assert.Equal("new.customer@example.com", customer.Email);
            Assert.Equal("Customer", customer.Name.LastName);
            Assert.Equal("new.customer@example.com", CentralCloudData.FindUser("new.customer@example.com").Email);

            // Back through the agreement's "Change": the account now exists, so it is not created again
            var again = await LoadAsync("reg-insights-new");
            again.FirstName = "Renamed";
            await again.SaveAsync();
            Assert.False(again.IsNewUser);
            Assert.Equal("Renamed", Stored("reg-insights-new").Customer.Name.FirstName);
        }

        [Fact]
        public async Task Saving_waits_for_gender_birth_date_password_and_credentials_where_the_product_asks_for_them()
        {
            // The compass registration asks for more than LoadAsync fills in, and clearing the
            // password makes that field missing too.
            var viewModel = await LoadAsync("reg-compass-new");
            viewModel.Password = viewModel.ConfirmPassword = null;

            // This first save stores nothing; it is what raises the required flag for each missing
            // field.
            await viewModel.SaveAsync();

            Assert.True(viewModel.IsGenderRequired);
            Assert.True(viewModel.IsDateOfBirthRequired);
            Assert.True(viewModel.IsPasswordRequired);
            Assert.True(viewModel.IsMedicalCredentialsNameRequired);
            // The credential list offered for this product includes an Other entry, which is used
            // below.
            Assert.Contains("Other", viewModel.MedicalCredentials.Select(c => c.Name));

            viewModel.Gender = GenderEnum.Female;
            viewModel.DateOfBirth = new DateTime(1990, 5, 1);
            viewModel.Password = "Password1";
            viewModel.MedicalCredentialsName = "Other";
            await viewModel.SaveAsync();

            Assert.False(viewModel.IsGenderRequired || viewModel.IsDateOfBirthRequired || viewModel.IsPasswordRequired);
            // Picking Other keeps the credential flag raised until a custom name is given, so the
            // registration still has no customer.
            Assert.True(viewModel.IsMedicalCredentialsNameRequired);
            Assert.Null(Stored("reg-compass-new").Customer);

            viewModel.MedicalCredentialsCustomName = "Kinesiologist";
            await viewModel.SaveAsync();

            // With the custom name filled in, the save goes through and stores that name as the
            // credential name, not the word Other, then moves on to the agreement.
            Assert.Equal("Kinesiologist", Stored("reg-compass-new").Customer.MedicalCredentials.Name);
            Assert.EndsWith("/registrations/reg-compass-new/agreement", CurrentUri);
        }

        [Theory]
        [InlineData(18, 0, false)]
        [InlineData(18, -1, true)]
        public async Task A_birth_date_under_the_minimum_age_is_refused(int years, int days, bool refused)
        {
            var viewModel = await LoadAsync("reg-compass-new");
            viewModel.Gender = GenderEnum.Male;
            viewModel.MedicalCredentialsName = "RN";
            // With days 0 the birth date is exactly 18 years before today, which is accepted. With
            // days -1 the expression adds one day, so the person turns 18 tomorrow and is refused.
            viewModel.DateOfBirth = DateTime.Today.AddYears(-years).AddDays(-days);

            await viewModel.SaveAsync();

            // A refused date both raises MinimumAgeRequired and keeps the customer from being
            // stored.
            Assert.Equal(refused, viewModel.MinimumAgeRequired);
            Assert.Equal(refused, Stored("reg-compass-new").Customer == null);
        }

        [Theory]
        [InlineData("Password1", "Password1", true)]
        [InlineData("password1", "password1", false)]
        [InlineData("PASSWORD1", "PASSWORD1", false)]
        [InlineData("Password", "Password", false)]
        [InlineData("Pass1", "Pass1", false)]
        [InlineData("Password1", "Password2", false)]
        public async Task The_password_needs_eight_characters_with_lower_and_upper_case_and_a_number_and_its_confirmation(
            string password, string confirmation, bool valid)
        {
            var viewModel = await LoadAsync("reg-insights-new");
            viewModel.Password = password;
            viewModel.ConfirmPassword = confirmation;

            // Runs every data annotation on the view model, not only the Required ones, because
            // validateAllProperties is true. Only the first row passes. The others each fail one
            // rule: no upper case letter, no lower case letter, no digit, too short at five
            // characters, or a confirmation that does not match.
            Assert.Equal(valid, Validator.TryValidateObject(viewModel, new ValidationContext(viewModel), null, true));
        }

        [Fact]
        public async Task A_referral_needs_its_code_or_the_referrers_name_and_phone_as_the_product_asks()
        {
            // Ticking the referral box without any referral detail blocks the save. Giving a code
            // lets it through, with the source recorded as a customer referral.
            var byCode = await LoadAsync("reg-insights-new");
            byCode.IsReferred = true;
            await byCode.SaveAsync();
            Assert.Null(Stored("reg-insights-new").Customer);
            byCode.ReferralCode = "FRIEND10";
            await byCode.SaveAsync();
            Assert.Equal("FRIEND10", Stored("reg-insights-new").Referral.ReferralCode);
            Assert.Equal(RegistrationReferralSourceEnum.Customer, Stored("reg-insights-new").Referral.Source);

            // The link registration takes the referrer's name and phone instead of a code. It also
            // gets its own email and a birth date, set here on top of LoadAsync's values.
            var byName = await LoadAsync("reg-link-new");
            byName.Email = "another.customer@example.com";
            byName.DateOfBirth = new DateTime(2000, 1, 1);
            byName.IsReferred = true;
            byName.ReferralFirstName = "Alex";
            byName.ReferralLastName = "Referrer";
            // A short phone number blocks the save; the full number, with its validity flag set,
            // lets it through.
            byName.ReferralPhone = "555 987";
            await byName.SaveAsync();
            Assert.Null(Stored("reg-link-new").Customer);
            byName.ReferralPhone = "555 987 6543";
            byName.IsValidReferralPhoneNumber = true;
            await byName.SaveAsync();
            Assert.Equal("Referrer", Stored("reg-link-new").Referral.Name.LastName);
            // The link product's button text names Terms of Use rather than Terms and Conditions.
            Assert.Equal("Continue to Terms of Use", byName.TermsText);
        }

        [Fact]
        public async Task A_health_professionals_referral_is_shown_read_only_and_kept()
        {
            var page = Render<RegistrationAccountInformationPage>(parameters => parameters.Add(p => p.Id, "reg-compass-referred"));
            page.WaitForElement("#Email");
            // The referral seeded on this registration is shown as text with its phone formatted,
            // and the yes/no referral choice is not rendered at all.
            Assert.Contains("alex.smith@clinic.example", page.Markup);
            Assert.Contains("(555) 123-4567", page.Markup);
            Assert.Empty(page.FindAll("#referralYes"));

            var viewModel = await LoadAsync("reg-compass-referred");
            viewModel.Gender = GenderEnum.Other;
            viewModel.DateOfBirth = new DateTime(1980, 1, 1);
            viewModel.MedicalCredentialsName = "MD";
            // Saving with only the product's required fields filled keeps the seeded referral: its
            // source stays health professional and its code is unchanged.
            await viewModel.SaveAsync();

            Assert.False(viewModel.ShowReferralInformation);
            Assert.Equal(RegistrationReferralSourceEnum.HealthProfessional, Stored("reg-compass-referred").Referral.Source);
            Assert.Equal("DRSMITH", Stored("reg-compass-referred").Referral.ReferralCode);
        }

        [Fact]
        public async Task A_taken_email_is_reported_and_refused()
        {
            var page = Render<RegistrationAccountInformationPage>(parameters => parameters.Add(p => p.Id, "reg-insights-new"));
            page.WaitForElement("#Email");
            // The address differs from the seeded user's only in letter case and is still reported
            // as taken, so the check does not depend on case.
            await page.Find("#Email").ChangeAsync(new ChangeEventArgs { Value = "Jane.Doe@example.com" });
            // The check runs when the field loses focus, and its result comes back from the
            // server, which is why the next line waits.
            await page.Find("#Email").FocusOutAsync(new FocusEventArgs());

            page.WaitForAssertion(() => Assert.Contains("An account already exists", page.Markup));
            Assert.True(page.Find("button[type=submit]").HasAttribute("disabled"));

            var viewModel = await LoadAsync("reg-insights-new");
            viewModel.Email = "jane.doe@example.com";
            // Saving anyway makes the server call fail with HttpRequestException, and no customer
            // is stored.
            await Assert.ThrowsAsync<HttpRequestException>(viewModel.SaveAsync);
            Assert.Null(Stored("reg-insights-new").Customer);
        }

        [Theory]
        [InlineData("5551234567", "(555) 123-4567")]
        [InlineData("555.123.4567", "(555) 123-4567")]
        [InlineData("555123456", "555123456")]
        [InlineData(null, null)]
        public void Phone_numbers_of_ten_digits_are_formatted_and_others_shown_as_they_are(string phone, string shown)
        {
            // FormatAsPhoneNumber is an extension on string, so here it is called on a null
            // reference and returns null. Ten digits are formatted even when they are separated by
            // dots, while nine digits come back as typed.
            Assert.Equal(shown, phone.FormatAsPhoneNumber());
        }
    }
}
