/*
 * Shows a currency choice and pairs Currency with CurrencyChanged so the parent can bind the
 * selection two ways.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Bratalor.Central.Store.Domain.Common.Models;
using Bratalor.Central.Cloud.Domain.Currency.Models;


namespace Bratalor.Central.Store.BlazorApp.Razor.Common
{
    public partial class StoreCurrencySelectorComponent : BaseComponent<StoreCurrencySelectorComponentViewModel>
    {
        [Parameter]
        public bool IsBusy { get; set; }

        [Parameter]
        public IEnumerable<CurrencyModel> Currencies { get; set; }

        [Parameter]
        public string Currency { get; set; }

        [Parameter]
        public EventCallback<string> CurrencyChanged { get; set; }
        /// <summary>
        /// The value is cast to string, so a value of any other type throws InvalidCastException,
        /// while null passes through. The parent gets the same string that is stored locally, so
        /// both sides hold the same value.
        /// </summary>
        public void ChangeCurrency(object value)
        {
            //set new value to property first
            Currency = (string)value;
            //notify parent component about value change
            CurrencyChanged.InvokeAsync((string)value);
        }
    }
}
