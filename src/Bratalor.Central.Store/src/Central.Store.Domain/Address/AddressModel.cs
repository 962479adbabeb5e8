/*
 * Plain postal address data, used for shipping and billing addresses in registrations and shown by
 * the address viewer.
 */
namespace Bratalor.Address.Domain.Models
{
    public class AddressModel
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }
}
