namespace Bratalor.Central.Cloud.Domain.Currency.Models
{
    public class CurrencyModel
    {
        /// <summary>
        /// The currency's ISO code, such as USD
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
