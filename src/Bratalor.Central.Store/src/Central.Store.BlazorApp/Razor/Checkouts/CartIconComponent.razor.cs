/*
 * Takes an optional item count from the parent component for the cart icon, which renders inside
 * the store layout.
 */
using Microsoft.AspNetCore.Components;


using Bratalor.Central.Store.BlazorApp.Razor.Common;


namespace Bratalor.Central.Store.BlazorApp.Razor.Checkouts
{
    [Layout(typeof(StoreLayoutComponent))]
    public partial class CartIconComponent
    {
        [Parameter]
        public int? ItemCount { get; set; }
    }
}
