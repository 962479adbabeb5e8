/*
 * Starts sign-in from the store header and asks that the user be sent back to the page they were
 * on.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

using System;


namespace Bratalor.Central.Store.BlazorApp.Razor.Common
{
    public partial class StoreHeaderComponent : ComponentBase
    {
        [Inject]
        private NavigationManager Navigation { get; set; }

        private void Login()
        {
            Navigation.NavigateToLogin($"authentication/login?returnUrl={Uri.EscapeDataString(Navigation.Uri)}");
        }
    }
}
