/*
 * Starts the WebAssembly store app. It mounts the App component on the #app element, registers the
 * app's services and OIDC sign-in, then runs the host. ConfigureServices holds every registration
 * except authentication, which Main adds from the Oidc configuration section.
 */
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Radzen;
using Bratalor.Central.Store.Domain;
using Bratalor.Central.Store.Domain.Checkouts;
using Bratalor.Central.Store.Domain.Common.Models;
using Bratalor.Central.Store.Domain.Registrations;
using Bratalor.Central.Store.Domain.Store;

namespace Bratalor.Central.Store.BlazorApp
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            builder.RootComponents.Add<App>("#app");

            ConfigureServices(builder.Services, builder.Configuration);
            builder.Services.AddOidcAuthentication(options => builder.Configuration.Bind("Oidc", options.ProviderOptions));

            await builder.Build().RunAsync();
        }

        /// <summary>
        /// Registers the Central Cloud client, the services and the view models
        /// </summary>
        public static void ConfigureServices(IServiceCollection services, IConfiguration configuration)
        {
            // The base address comes from the CentralCloudUrl setting, and the client's relative
            // api/ paths resolve against it. A missing or malformed value makes the Uri
            // constructor throw when the first HttpClient is resolved, not at startup.
            services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(configuration["CentralCloudUrl"]) });
            services.AddScoped<CentralCloudClient>();
            // These are scoped, and in WebAssembly a scope lasts the whole app by default. So the
            // cart service and the checkout view model are shared by the components that inject
            // them.
            services.AddScoped<ShoppingCartService>();
            services.AddScoped<CheckoutCartComponentViewModel>();
            // These are transient, so each page or component gets its own view model, and its
            // IsLoading starts true again.
            services.AddTransient<StoreCurrencySelectorComponentViewModel>();
            services.AddTransient<ProductDetailPageViewModel>();
            services.AddTransient<RegistrationAccountInformationPageViewModel>();
            services.AddTransient<RegistrationTermsAndConditionsViewModel>();
            services.AddTransient<RegistrationSuccessPageViewModel>();
            services.AddRadzenComponents();
        }
    }
}
