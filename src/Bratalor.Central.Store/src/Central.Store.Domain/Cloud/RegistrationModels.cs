/*
 * Registration data exchanged with the Central Cloud API: the registration as a whole with its
 * customer, referral, items, shipping, promotion and payment summary, plus the payload that the
 * account information step sends. The enums carry JsonStringEnumConverter, so their values travel
 * as names rather than numbers.
 */
using System.Text.Json.Serialization;
using Bratalor.Address.Domain.Models;
using Bratalor.Central.Cloud.Domain.Common.Models;
using Bratalor.Central.Cloud.Domain.Plan;

namespace Bratalor.Central.Cloud.Domain.Registration.Models
{
    public class RegistrationModel
    {
        public string Id { get; set; }
        /// <summary>
        /// The terms and success view models read Plan.SoftwareProduct without null checks, so the
        /// response must include it.
        /// </summary>
        public PlanModel Plan { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// The e-mail of the user the registration belongs to, if any
        /// </summary>
        public string UserEmail { get; set; }
        public RegistrationCustomerModel Customer { get; set; }
        public RegistrationReferralModel Referral { get; set; }
        /// <summary>
        /// Seeds the terms view model's settable agreement flag when it loads.
        /// </summary>
        public bool TermsAgreed { get; set; }
        /// <summary>
        /// Chooses the step after the terms: shipping when true, payment when false.
        /// </summary>
        public bool ShippingRequired { get; set; }
        public RegistrationShippingModel Shipping { get; set; }
        public List<RegistrationItemModel> Items { get; set; }
        public RegistrationPromotionModel Promotion { get; set; }
        public decimal Discount { get; set; }
        /// <summary>
        /// Unlike the other amounts this is nullable, so a tax that is not set stays distinct from
        /// zero.
        /// </summary>
        public decimal? Tax { get; set; }
        public decimal Subtotal { get; set; }
        public decimal Total { get; set; }
        public RegistrationProcessInfoModel ProcessInfo { get; set; }
    }

    public class RegistrationCustomerModel
    {
        public string Email { get; set; }
        public NameModel Name { get; set; }
        public string Phone { get; set; }
        public GenderEnum? Gender { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public MedicalCredentialsModel MedicalCredentials { get; set; }
    }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum RegistrationReferralSourceEnum
    {
        /// <summary>
        /// Sent as the name HealthProfessional or Customer, not as 0 or 1.
        /// </summary>
        HealthProfessional,
        Customer
    }

    public class RegistrationReferralModel
    {
        public RegistrationReferralSourceEnum Source { get; set; }
        public string Email { get; set; }
        public NameModel Name { get; set; }
        public string Phone { get; set; }
        public string ReferralCode { get; set; }
    }

    public class RegistrationItemModel
    {
        public string Name { get; set; }
        public int Quantity { get; set; }
        public decimal Total { get; set; }
    }

    public class ShippingMethodModel
    {
        public string Carrier { get; set; }
        /// <summary>
        /// FormatShippingMethodName lowercases this, turns underscores into spaces and title-cases
        /// it. For example, TWO_DAY becomes Two Day, or UPS Two Day when Carrier is UPS.
        /// </summary>
        public string Name { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// When true, the display name is just Pick Up, whatever Carrier and Name hold.
        /// </summary>
        public bool PickUp { get; set; }
    }

    public class RegistrationShippingModel
    {
        public string Addressee { get; set; }
        public AddressModel Address { get; set; }
        public string Phone { get; set; }
        public ShippingMethodModel Method { get; set; }
        public string HandCradleSerialNumber { get; set; }
    }

    public class PromotionModel
    {
        public string Name { get; set; }
    }

    public class RegistrationPromotionModel
    {
        public PromotionModel Promotion { get; set; }
    }

    public class CreditCardSummaryModel
    {
        /// <summary>
        /// GetCardImage turns this into a lowercase image path under assets/images/cards. A null
        /// card type falls back to card.png.
        /// </summary>
        public string CardType { get; set; }
        public string MaskedCardNumber { get; set; }
        public int ExpirationMonth { get; set; }
        public int ExpirationYear { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public AddressModel BillingAddress { get; set; }
    }

    public class RegistrationProcessInfoModel
    {
        public string InvoiceNumber { get; set; }
        public CreditCardSummaryModel CreditCardSummary { get; set; }
    }

    /// <summary>
    /// What the account information step saves: the customer, the referral and, for a new user, the password
    /// </summary>
    public class RegistrationAccountInformationModel
    {
        public RegistrationCustomerModel Customer { get; set; }
        public RegistrationReferralModel Referral { get; set; }
        public string Password { get; set; }
        public string TimeZone { get; set; }
    }
}
