/*
 * Code-behind of a component that displays an address its parent passes in through the Address
 * parameter.
 */
using Microsoft.AspNetCore.Components;

using Bratalor.Address.Domain.Models;


namespace Bratalor.Central.Store.BlazorApp.Razor.Common
{
    public partial class AddressViewerComponent : ComponentBase
    {
        [Parameter]
        public AddressModel Address { get; set; }
    }
}
