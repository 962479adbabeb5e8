/*
 * Code-behind of the authentication page, which receives its Action as a component parameter.
 */
using Microsoft.AspNetCore.Components;


namespace Bratalor.Central.Store.BlazorApp.Razor.Common
{
    public partial class AuthenticationPage : ComponentBase
    {
        [Parameter]
        public string Action { get; set; }
    }
}
