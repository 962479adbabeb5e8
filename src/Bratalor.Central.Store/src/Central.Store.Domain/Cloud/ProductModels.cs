/*
 * Product data read from the Central Cloud API. A ProductModel pairs a physical product, which
 * carries the image names, with a component, which carries the name, description and price in the
 * requested currency. The cart copies that component's name and price.
 */
namespace Bratalor.Central.Cloud.Domain.Product.Models
{
    public class SoftwareProductModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public bool GenderRequired { get; set; }
        public bool DateOfBirthRequired { get; set; }
        public int? MinimumAge { get; set; }
        public bool UseReferralCode { get; set; }
        public bool MedicalCredentialsRequired { get; set; }
        public bool ActivationRequired { get; set; }
    }

    public class AgreementModel
    {
        public string Body { get; set; }
    }

    public class PhysicalProductModel
    {
        public string Id { get; set; }
        public string Image { get; set; }
        public List<string> AdditionalImages { get; set; }
    }

    public class ComponentModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Priced in the currency passed to GetProductAsync. ChangeCurrencyAsync copies it into
        /// each cart item.
        /// </summary>
        public decimal Price { get; set; }
    }

    /// <summary>
    /// A physical product with its component, priced in one currency
    /// </summary>
    public class ProductModel
    {
        public PhysicalProductModel PhysicalProduct { get; set; }
        public ComponentModel Component { get; set; }
        /// <summary>
        /// Related products use this same shape, so they can nest further.
        /// </summary>
        public List<ProductModel> RelatedProducts { get; set; }
    }
}
