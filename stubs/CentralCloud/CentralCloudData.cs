// Part of the stand-in for the Bratalor Central Cloud API: its data, loaded from data.json and kept in memory.
using System.Text.Json;
using Bratalor.Central.Cloud.Domain.Common.Models;
using Bratalor.Central.Cloud.Domain.Currency.Models;
using Bratalor.Central.Cloud.Domain.Plan;
using Bratalor.Central.Cloud.Domain.Product.Models;
using Bratalor.Central.Cloud.Domain.Registration.Models;

namespace Bratalor.Central.Cloud.Stub
{
    public class StoredProduct
    {
        public PhysicalProductModel PhysicalProduct { get; set; }
        public ComponentModel Component { get; set; }
        public Dictionary<string, decimal> Prices { get; set; }
        public List<string> RelatedProductIds { get; set; } = new();
    }

    public class StoredPlan : PlanModel
    {
        public string SoftwareProductId { get; set; }
    }

    public class StoredUser
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public string TimeZone { get; set; }
    }

    public class StoredRegistration : RegistrationModel
    {
        public string PlanId { get; set; }
        public string UserId { get; set; }
    }

    public class CentralCloudData
    {
        private readonly object sync = new();

        public List<CurrencyModel> Currencies { get; set; }
        public List<StoredProduct> PhysicalProducts { get; set; }
        public List<SoftwareProductModel> SoftwareProducts { get; set; }
        public List<StoredPlan> Plans { get; set; }
        public List<StoredUser> Users { get; set; }
        public List<MedicalCredentialsModel> MedicalCredentials { get; set; }
        public Dictionary<string, string> Agreements { get; set; }
        public List<StoredRegistration> Registrations { get; set; }

        public static CentralCloudData Load(string path)
        {
            var data = JsonSerializer.Deserialize<CentralCloudData>(File.ReadAllText(path));
            foreach (var plan in data.Plans)
            {
                plan.SoftwareProduct = data.SoftwareProducts.Single(p => p.Id == plan.SoftwareProductId);
            }
            foreach (var registration in data.Registrations)
            {
                registration.Plan = data.Plans.Single(p => p.Id == registration.PlanId);
            }
            return data;
        }

        /// <summary>
        /// A physical product priced in the currency, with its related products; null when either is unknown
        /// </summary>
        public ProductModel GetProduct(string id, string currency, bool withRelatedProducts = true)
        {
            var product = PhysicalProducts.FirstOrDefault(p => p.PhysicalProduct.Id == id);
            if (product == null || currency == null || !product.Prices.TryGetValue(currency, out var price))
            {
                return null;
            }
            return new ProductModel
            {
                PhysicalProduct = product.PhysicalProduct,
                Component = new ComponentModel { Name = product.Component.Name, Description = product.Component.Description, Price = price },
                RelatedProducts = withRelatedProducts
                    ? product.RelatedProductIds.Select(relatedId => GetProduct(relatedId, currency, false)).Where(p => p != null).ToList()
                    : null
            };
        }

        /// <summary>
        /// A registration with its subtotal and total; read with a user id, it is linked to that user
        /// </summary>
        public RegistrationModel GetRegistration(string id, string userId)
        {
            lock (sync)
            {
                var registration = Registrations.FirstOrDefault(r => r.Id == id);
                if (registration == null)
                {
                    return null;
                }
                if (userId != null && Users.FirstOrDefault(u => u.Id == userId) is { } user)
                {
                    registration.UserId = user.Id;
                }
                registration.UserEmail = Users.FirstOrDefault(u => u.Id == registration.UserId)?.Email;
                registration.Subtotal = registration.Plan.InitialPrice + (registration.Items?.Sum(i => i.Total) ?? 0);
                registration.Total = registration.Subtotal + (registration.Shipping?.Method?.Price ?? 0) +
                                     (registration.Tax ?? 0) - registration.Discount;
                return registration;
            }
        }

        /// <summary>
        /// Stores the customer and referral; with a password, creates the user, refusing an e-mail that is taken
        /// </summary>
        public IResult SaveAccountInformation(string id, RegistrationAccountInformationModel accountInformation)
        {
            lock (sync)
            {
                var registration = Registrations.FirstOrDefault(r => r.Id == id);
                if (registration == null)
                {
                    return Results.NotFound();
                }
                var customer = accountInformation.Customer;
                if (accountInformation.Password != null)
                {
                    if (FindUser(customer.Email) != null)
                    {
                        return Results.Conflict("An account already exists with this email address.");
                    }
                    var user = new StoredUser
                    {
                        Id = Guid.NewGuid().ToString("N"),
                        Email = customer.Email,
                        FirstName = customer.Name?.FirstName,
                        LastName = customer.Name?.LastName,
                        Password = accountInformation.Password,
                        TimeZone = accountInformation.TimeZone
                    };
                    Users.Add(user);
                    registration.UserId = user.Id;
                }
                registration.Customer = customer;
                registration.Referral = accountInformation.Referral;
                return Results.NoContent();
            }
        }

        public bool AgreeToTerms(string id)
        {
            lock (sync)
            {
                var registration = Registrations.FirstOrDefault(r => r.Id == id);
                if (registration != null)
                {
                    registration.TermsAgreed = true;
                }
                return registration != null;
            }
        }

        public StoredUser FindUser(string email)
        {
            lock (sync)
            {
                return Users.FirstOrDefault(u => string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}
