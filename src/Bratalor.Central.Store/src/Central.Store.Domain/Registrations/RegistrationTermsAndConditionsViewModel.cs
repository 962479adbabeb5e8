/*
 * Backs the terms step of a registration. LoadAsync fetches the registration and then the
 * agreement for its software product, and AgreeToTermsAsync records consent and moves on.
 * LoadAsync must finish first, because AgreeToTermsAsync reads Registration.
 */
using Microsoft.AspNetCore.Components;
using Bratalor.Central.Cloud.Domain.Product.Models;
using Bratalor.Central.Cloud.Domain.Registration.Models;
using Bratalor.Central.Store.Domain.Common.ViewModels;

namespace Bratalor.Central.Store.Domain.Registrations
{
    public class RegistrationTermsAndConditionsViewModel : BaseViewModel
    {
        private readonly CentralCloudClient centralCloudClient;
        private readonly NavigationManager navigationManager;

        public RegistrationTermsAndConditionsViewModel(CentralCloudClient centralCloudClient, NavigationManager navigationManager)
        {
            this.centralCloudClient = centralCloudClient;
            this.navigationManager = navigationManager;
        }

        public RegistrationModel Registration { get; private set; }
        public string SoftwareProductId { get; private set; }
        public bool isLinkPersonalBusiness { get; private set; }
        public AgreementModel Agreement { get; private set; }
        public bool isTermsAgreed { get; set; }

        public async Task LoadAsync(string id, string userId)
        {
            IsLoading = true;
            Registration = await centralCloudClient.GetRegistrationAsync(id, userId);
            SoftwareProductId = Registration.Plan.SoftwareProduct.Id;
            // True only for the ids link_personal and link_business; any other id gives false.
            isLinkPersonalBusiness = SoftwareProductId is "link_personal" or "link_business";
            Agreement = await centralCloudClient.GetAgreementAsync(SoftwareProductId);
            // Starts the settable flag from the server's value, so a registration already agreed
            // starts as agreed.
            isTermsAgreed = Registration.TermsAgreed;
            IsLoading = false;
        }

        /// <summary>
        /// Records the agreement, then goes on to shipping or, where nothing is shipped, to payment
        /// </summary>
        public async Task AgreeToTermsAsync()
        {
            await centralCloudClient.AgreeToTermsAsync(Registration.Id);
            // Runs only after the POST succeeds, since AgreeToTermsAsync throws otherwise. For
            // example, registration r1 without shipping goes to /registrations/r1/payment.
            navigationManager.NavigateTo($"/registrations/{Registration.Id}/{(Registration.ShippingRequired ? "shipping" : "payment")}");
        }
    }
}
