/*
 * Test base class that wraps the store's real service registration around an in-process server, so
 * page tests make the same HTTP calls as the app. Each test class instance gets its own server and
 * data, and SignIn switches the fake authorization to a signed-in user.
 */
using System.Security.Claims;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Bratalor.Central.Cloud.Stub;

namespace Bratalor.Central.Store.Tests
{
    /// <summary>
    /// Renders the store's components with the program's own service registration, against the Central Cloud
    /// stand-in hosted in process with its seeded data.
    /// </summary>
    public abstract class StoreTestContext : BunitContext
    {
        /// <summary>
        /// There is one server per context, and xUnit creates a new class instance for each test,
        /// so every test starts from freshly seeded data.
        /// </summary>
        private readonly WebApplicationFactory<Program> centralCloud = new();

        static StoreTestContext()
        {
            // Applies to every WaitForElement and WaitForAssertion, since those wait on
            // round-trips to the server.
            DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        }

        protected StoreTestContext()
        {
            var configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["ShowShippingWarning"] = "true",
                    ["CentralCloudUrl"] = "http://localhost/"
                })
                .Build();
            Services.AddSingleton<IConfiguration>(configuration);
            BlazorApp.Program.ConfigureServices(Services, configuration);
            // Added after ConfigureServices so that this HttpClient, which sends its requests to
            // the in-process server, is the one resolved.
            Services.AddScoped(_ => centralCloud.CreateClient());
            // Loose mode lets unplanned JS calls, such as local storage reads, return default
            // values instead of failing the test.
            JSInterop.Mode = JSRuntimeMode.Loose;
            // Starts unauthenticated until SignIn changes it.
            Authorization = AddAuthorization();
        }

        protected BunitAuthorizationContext Authorization { get; }

        /// <summary>
        /// Reads the data held in the hosted server's own container, so tests can check and change
        /// what the server holds.
        /// </summary>
        protected CentralCloudData CentralCloudData => centralCloud.Services.GetRequiredService<CentralCloudData>();

        protected string CurrentUri => Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().Uri;

        protected void SignIn(string userId, string name)
        {
            Authorization.SetAuthorized(name);
            Authorization.SetClaims(new Claim("sub", userId));
        }

        protected override void Dispose(bool disposing)
        {
            // Shuts down the hosted server before the base context is disposed.
            centralCloud.Dispose();
            base.Dispose(disposing);
        }
    }
}
