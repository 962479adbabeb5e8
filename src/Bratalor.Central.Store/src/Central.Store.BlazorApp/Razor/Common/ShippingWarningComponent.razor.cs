/*
 * Decides whether the shipping warning appears for a given product, using the product id and a
 * configuration switch.
 */
using Microsoft.AspNetCore.Components;



namespace Bratalor.Central.Store.BlazorApp.Razor.Common
{
    public partial class ShippingWarningComponent : ComponentBase
    {
        [Parameter]
        public string SoftwareProductId { get; set; }

        [Inject]
        private Microsoft.Extensions.Configuration.IConfiguration Configuration { get; set; }


        /// <summary>
        /// The three listed ids never show the warning. Because &amp;&amp; short-circuits, the
        /// setting is read only for other ids, and then its value must parse as "true" or "false".
        /// </summary>
        public bool ShowShippingWarning => SoftwareProductId != "link_personal" &&
                                           SoftwareProductId != "link_business" &&
                                           SoftwareProductId != "insights" &&
                                           bool.Parse(Configuration["ShowShippingWarning"]);
    }
}
