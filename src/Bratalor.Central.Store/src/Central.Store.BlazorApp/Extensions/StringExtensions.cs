using System.Globalization;
using Bratalor.Central.Cloud.Domain.Registration.Models;

namespace Bratalor.Central.Store.BlazorApp.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Ten digits as (555) 123-4567; any other text as it is
        /// </summary>
        public static string FormatAsPhoneNumber(this string phone)
        {
            var digits = phone == null ? null : new string(phone.Where(char.IsDigit).ToArray());
            return digits?.Length == 10 ? $"({digits[..3]}) {digits[3..6]}-{digits[6..]}" : phone;
        }

        /// <summary>
        /// The image of a card type, such as assets/images/cards/visa.png
        /// </summary>
        public static string GetCardImage(this string cardType) =>
            $"assets/images/cards/{cardType?.ToLowerInvariant() ?? "card"}.png";

        /// <summary>
        /// The shipping method's name as a customer reads it: "Pick Up", or the carrier and its service, such as "UPS Ground"
        /// </summary>
        public static string FormatShippingMethodName(this ShippingMethodModel method)
        {
            if (method.PickUp)
            {
                return "Pick Up";
            }
            var service = CultureInfo.InvariantCulture.TextInfo.ToTitleCase((method.Name ?? "").Replace('_', ' ').ToLowerInvariant());
            return string.IsNullOrEmpty(method.Carrier) ? service : $"{method.Carrier} {service}";
        }
    }
}
