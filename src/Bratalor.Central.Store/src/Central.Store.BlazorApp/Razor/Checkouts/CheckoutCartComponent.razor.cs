/*
 * Defines the checkout cart component, which renders inside the store layout and gets its state
 * from the view model type it passes to the shared base component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Bratalor.Central.Store.Domain.Checkouts;
using Bratalor.Central.Store.BlazorApp.Razor.Common;


namespace Bratalor.Central.Store.BlazorApp.Razor.Checkouts
{
    [Layout(typeof(StoreLayoutComponent))]
    public partial class CheckoutCartComponent : BaseComponent<CheckoutCartComponentViewModel>
    {

        /// <summary>
        /// Set by the parent through a component attribute.
        /// </summary>
        [Parameter]
        public string ComponentId { set; get; }
    }
}
