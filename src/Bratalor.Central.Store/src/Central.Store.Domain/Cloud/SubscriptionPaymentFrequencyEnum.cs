/*
 * How often a plan's subscription price is charged, sent as a JSON string name.
 */
using System.Text.Json.Serialization;

namespace Bratalor.Central.Cloud.Domain.Subscription.Models
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum SubscriptionPaymentFrequencyEnum
    {
        None,
        Monthly,
        Yearly
    }
}
