/*
 * A subscription plan as the API returns it: the software product it is for, its initial and
 * subscription prices, and the payment frequency.
 */
using Bratalor.Central.Cloud.Domain.Product.Models;
using Bratalor.Central.Cloud.Domain.Subscription.Models;

namespace Bratalor.Central.Cloud.Domain.Plan
{
    public class PlanModel
    {
        public string Id { get; set; }
        public SoftwareProductModel SoftwareProduct { get; set; }
        public decimal InitialPrice { get; set; }
        public decimal SubscriptionPrice { get; set; }
        public SubscriptionPaymentFrequencyEnum PaymentFrequency { get; set; }
    }
}
