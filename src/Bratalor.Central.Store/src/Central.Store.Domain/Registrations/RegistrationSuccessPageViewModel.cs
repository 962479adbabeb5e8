/*
 * Loads a finished registration for the success page and pulls out the software product id and
 * whether that product needs activation. IsLoading is true while the request runs, and an
 * exception from the request leaves it true.
 */
using Bratalor.Central.Cloud.Domain.Registration.Models;
using Bratalor.Central.Store.Domain.Common.ViewModels;

namespace Bratalor.Central.Store.Domain.Registrations
{
    public class RegistrationSuccessPageViewModel : BaseViewModel
    {
        private readonly CentralCloudClient centralCloudClient;

        public RegistrationSuccessPageViewModel(CentralCloudClient centralCloudClient)
        {
            this.centralCloudClient = centralCloudClient;
        }

        public RegistrationModel Registration { get; private set; }
        public string SoftwareProductId { get; private set; }
        public bool IsActivationRequiredForSoftwareProduct { get; private set; }

        public async Task LoadAsync(string id)
        {
            IsLoading = true;
            // Passes no user id, so the request carries no userId query.
            Registration = await centralCloudClient.GetRegistrationAsync(id, null);
            SoftwareProductId = Registration.Plan.SoftwareProduct.Id;
            IsActivationRequiredForSoftwareProduct = Registration.Plan.SoftwareProduct.ActivationRequired;
            IsLoading = false;
        }
    }
}
