/*
 * Takes the text that a parent passes for the spinner to show while content loads.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;


namespace Bratalor.Central.Store.BlazorApp.Razor.Common
{
    public partial class SpinnerComponent : ComponentBase
    {
        [Parameter] public string LoadingMessage { get; set; }
    }
}
