/*
 * Loads the registration account information page. On initialization it calls a script function,
 * awaits the cascaded authentication state, reads a time zone string through JavaScript interop,
 * and passes the route id, the user id and that time zone to the view model's LoadAsync.
 * RedirectToLogin sends the user to login with the current address as the return target.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Microsoft.VisualStudio.Threading;
using Radzen.Blazor;
using Bratalor.Address.Domain.Models;
using Bratalor.Central.Cloud.Domain.Common.Models;
using Bratalor.Central.Cloud.Domain.Plan;
using Bratalor.Central.Cloud.Domain.Product.Models;
using Bratalor.Central.Cloud.Domain.Registration.Models;
using Bratalor.Central.Store.BlazorApp.Razor.Common;
using Bratalor.Central.Store.BlazorApp.Extensions;
using Bratalor.Central.Store.Domain.Common.Extensions;
using Bratalor.Central.Store.Domain.Registrations;
using Task = System.Threading.Tasks.Task;

namespace Bratalor.Central.Store.BlazorApp.Razor.Registrations
{
    [Layout(typeof(StoreLayoutComponent))]
    public partial class RegistrationAccountInformationPage : BaseComponent<RegistrationAccountInformationPageViewModel>
    {
        [Parameter] public string Id { get; set; }
        [CascadingParameter] public System.Threading.Tasks.Task<AuthenticationState> AuthenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            await JS.InvokeVoidAsync("triggerAddToCart");
            // The user id is read only after this task completes, so loading waits for
            // authentication to resolve.
            var authenticationState  = await AuthenticationStateTask;
            // The string is passed to LoadAsync unchanged.
            var timeZone = await JS.InvokeAsync<string>("getTimeZone");
            await ViewModel.LoadAsync(Id, authenticationState.GetUserId(), timeZone);
        }

        private void RedirectToLogin()
        {
            // Escaping the whole current URL keeps its own ? and & characters from splitting the
            // returnUrl query value.
            Navigation.NavigateToLogin($"authentication/login?returnUrl=" + Uri.EscapeDataString(Navigation.Uri));
        }
        
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
    }
}
