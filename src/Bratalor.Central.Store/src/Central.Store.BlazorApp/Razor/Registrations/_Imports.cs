/*
 * Empty component class whose only content is a StoreLayoutComponent layout attribute.
 */
using Microsoft.AspNetCore.Components;
using Bratalor.Central.Store.BlazorApp.Razor.Common;

namespace Bratalor.Central.Store.BlazorApp.Razor.Registrations
{
    [Layout(typeof(StoreLayoutComponent))]
    public class _Imports : ComponentBase
    {
    }
}
