using System.Globalization;

namespace Bratalor.Central.Store.BlazorApp.Extensions
{
    public static class CurrencyDisplayExtension
    {
        /// <summary>
        /// The amount with two decimals and the currency's code, such as 49.99 USD
        /// </summary>
        public static string AddCurrency(this decimal amount, string currency) =>
            $"{amount.ToString("0.00", CultureInfo.InvariantCulture)} {currency}";

        public static string AddCurrency(this decimal? amount, string currency) =>
            amount.HasValue ? AddCurrency(amount.Value, currency) : null;
    }
}
