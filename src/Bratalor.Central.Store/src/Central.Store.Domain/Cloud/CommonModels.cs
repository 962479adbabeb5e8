/*
 * Data shapes shared with the Central Cloud API: a person's name, a gender whose values travel as
 * JSON string names, and a medical credential record.
 */
using System.Text.Json.Serialization;

namespace Bratalor.Central.Cloud.Domain.Common.Models
{
    public class NameModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum GenderEnum
    {
        Male,
        Female,
        Other
    }

    public class MedicalCredentialsModel
    {
        public string Name { get; set; }
        public string IssuedBy { get; set; }
        public DateTime? IssuedDate { get; set; }
        public string DocumentNumber { get; set; }
    }
}
