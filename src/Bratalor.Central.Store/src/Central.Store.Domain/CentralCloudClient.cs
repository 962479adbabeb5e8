/*
 * Wraps the Central Cloud HTTP API in typed calls. Each method builds a relative api/ path,
 * escapes every path and query value with Uri.EscapeDataString, and reads or sends JSON through
 * the injected HttpClient. The reads use GetFromJsonAsync, which throws on a non-success status.
 * The two writes check the status with EnsureSuccessStatusCode, so a failing call reaches the
 * awaiting view model as an exception.
 */
using System.Net.Http.Json;
using Bratalor.Central.Cloud.Domain.Common.Models;
using Bratalor.Central.Cloud.Domain.Currency.Models;
using Bratalor.Central.Cloud.Domain.Product.Models;
using Bratalor.Central.Cloud.Domain.Registration.Models;

namespace Bratalor.Central.Store.Domain
{
    /// <summary>
    /// The store's client for the Bratalor Central Cloud API
    /// </summary>
    public class CentralCloudClient
    {
        private readonly HttpClient httpClient;

        public CentralCloudClient(HttpClient httpClient)
        {
            this.httpClient = httpClient;
        }

        /// <summary>
        /// The currency goes in the query so that prices come back in it. EscapeDataString throws
        /// on a null id or currency, for example when the cart's currency was never set.
        /// </summary>
        public Task<ProductModel> GetProductAsync(string id, string currency) =>
            httpClient.GetFromJsonAsync<ProductModel>($"api/products/{Uri.EscapeDataString(id)}?currency={Uri.EscapeDataString(currency)}");

        public Task<List<CurrencyModel>> GetCurrenciesAsync() =>
            httpClient.GetFromJsonAsync<List<CurrencyModel>>("api/currencies");

        /// <summary>
        /// userId is optional. With null the query is left off, so id r1 gives
        /// api/registrations/r1, while user u1 gives api/registrations/r1?userId=u1.
        /// </summary>
        public Task<RegistrationModel> GetRegistrationAsync(string id, string userId) =>
            httpClient.GetFromJsonAsync<RegistrationModel>($"api/registrations/{Uri.EscapeDataString(id)}" +
                (userId == null ? "" : $"?userId={Uri.EscapeDataString(userId)}"));

        public async Task SaveAccountInformationAsync(string registrationId, RegistrationAccountInformationModel accountInformation)
        {
            var response = await httpClient.PutAsJsonAsync($"api/registrations/{Uri.EscapeDataString(registrationId)}/account", accountInformation);
            response.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// The response body is a bare JSON true or false.
        /// </summary>
        public Task<bool> IsEmailAvailableAsync(string email) =>
            httpClient.GetFromJsonAsync<bool>($"api/users/email-available?email={Uri.EscapeDataString(email)}");

        public Task<List<MedicalCredentialsModel>> GetMedicalCredentialsAsync() =>
            httpClient.GetFromJsonAsync<List<MedicalCredentialsModel>>("api/medical-credentials");

        public Task<AgreementModel> GetAgreementAsync(string softwareProductId) =>
            httpClient.GetFromJsonAsync<AgreementModel>($"api/software-products/{Uri.EscapeDataString(softwareProductId)}/agreement");

        public async Task AgreeToTermsAsync(string registrationId)
        {
            // Posts with no body, because the path alone names the registration whose terms are
            // agreed.
            var response = await httpClient.PostAsync($"api/registrations/{Uri.EscapeDataString(registrationId)}/agreement", null);
            response.EnsureSuccessStatusCode();
        }
    }
}
