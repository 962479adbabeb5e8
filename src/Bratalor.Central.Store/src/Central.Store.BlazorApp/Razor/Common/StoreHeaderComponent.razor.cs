using Microsoft.AspNetCore.Components;

using System;


namespace Bratalor.Central.Store.BlazorApp.Razor.Common
{
    public partial class StoreHeaderComponent : ComponentBase
    {
        [Inject]
        private NavigationManager Navigation { get; set; }

        private void Login()
        {
            Navigation.NavigateTo($"authentication/login?returnUrl={Uri.EscapeDataString(Navigation.Uri)}");
        }
    }
}
