using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Components;
using Bratalor.Central.Cloud.Domain.Common.Models;
using Bratalor.Central.Cloud.Domain.Registration.Models;
using Bratalor.Central.Store.Domain.Common.ViewModels;

namespace Bratalor.Central.Store.Domain.Registrations
{
    /// <summary>
    /// Account step of a registration. SaveAsync checks the rules the annotations cannot express,
    /// then moves on to the agreement page.
    /// </summary>
    public class RegistrationAccountInformationPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Option value meaning the customer typed their own credential name into
        /// MedicalCredentialsCustomName.
        /// </summary>
        private const string OtherMedicalCredentials = "Other";

        private readonly CentralCloudClient centralCloudClient;
        private readonly NavigationManager navigationManager;
        private string timeZone;

        public RegistrationAccountInformationPageViewModel(CentralCloudClient centralCloudClient, NavigationManager navigationManager)
        {
            this.centralCloudClient = centralCloudClient;
            this.navigationManager = navigationManager;
        }

        #region Properties

        public RegistrationModel Registration { get; private set; }
        public string SoftwareProductId { get; private set; }
        public bool IsNewUser { get; private set; }
        public bool IsSaving { get; private set; }
        public bool IsCheckingEmailAvailablity { get; private set; }
        public bool IsEmailAvailable { get; private set; } = true;

        [Required(ErrorMessage = "Required Field")]
        [EmailAddress(ErrorMessage = "Invalid Email Address")]
        public string Email { get; set; }

        [Required(ErrorMessage = "Required Field")]
        public string FirstName { get; set; }

        [Required(ErrorMessage = "Required Field")]
        public string LastName { get; set; }

        [Required(ErrorMessage = "Required Field")]
        public string Phone { get; set; }
        public bool IsValidPhoneNumber { get; set; }
        /// <summary>
        /// An empty phone counts as valid here because the Required attribute already reports it.
        /// </summary>
        public bool IsValidOrEmptyPhoneNumber => IsValidPhoneNumber || string.IsNullOrEmpty(Phone);

        public GenderEnum? Gender { get; set; }
        public bool IsGenderRequired { get; private set; }
        public DateTime? DateOfBirth { get; set; }
        public bool IsDateOfBirthRequired { get; private set; }
        public bool MinimumAgeRequired { get; private set; }

        /// <summary>
        /// Lookaheads need one lowercase letter, one uppercase letter and one digit, with at least
        /// 8 characters in all. A null or empty password passes this attribute, so
        /// IsPasswordRequired covers new users.
        /// </summary>
        [RegularExpression("^(?=.*[a-z])(?=.*[A-Z])(?=.*[0-9]).{8,}$",
            ErrorMessage = "Minimum 8 characters with at least one lowercase letter, one uppercase letter and one number")]
        public string Password { get; set; }

        [Compare(nameof(Password), ErrorMessage = "Passwords do not match")]
        public string ConfirmPassword { get; set; }
        public bool IsPasswordRequired { get; private set; }

        public bool IsMedicalCredentialsRequired { get; private set; }
        public List<MedicalCredentialsModel> MedicalCredentials { get; private set; }
        public string MedicalCredentialsName { get; set; }
        public string MedicalCredentialsCustomName { get; set; }
        public string MedicalCredentialsIssuedBy { get; set; }
        public DateTime? MedicalCredentialsIssuedDate { get; set; }
        public string MedicalCredentialsDocumentNumber { get; set; }
        public bool IsMedicalCredentialsNameRequired { get; private set; }

        public bool ShowReferralInformation { get; private set; }
        public bool IsReferred { get; set; }
        public string ReferralCode { get; set; }
        public string ReferralFirstName { get; set; }
        public string ReferralLastName { get; set; }

        [EmailAddress(ErrorMessage = "Invalid Email Address")]
        public string ReferralEmail { get; set; }
        public string ReferralPhone { get; set; }
        public bool IsValidReferralPhoneNumber { get; set; }
        public bool IsValidAndNonEmptyReferralPhoneNumber => IsValidReferralPhoneNumber && !string.IsNullOrEmpty(ReferralPhone);

        /// <summary>
        /// Only these two product ids get the Terms of Use wording.
        /// </summary>
        public string TermsText => SoftwareProductId is "link_personal" or "link_business"
            ? "Continue to Terms of Use"
            : "Continue to Terms and Conditions";

        #endregion Properties

        #region Methods

        public async Task LoadAsync(string id, string userId, string timeZone)
        {
            IsLoading = true;
            this.timeZone = timeZone;
            Registration = await centralCloudClient.GetRegistrationAsync(id, userId);
            // Plan and its SoftwareProduct must be present on the loaded registration.
            var product = Registration.Plan.SoftwareProduct;
            SoftwareProductId = product.Id;
            // A new user has neither a signed-in id nor an email on the registration. Only such
            // users must set a password.
            IsNewUser = userId == null && string.IsNullOrEmpty(Registration.UserEmail);

            var customer = Registration.Customer;
            // The registration's user email takes precedence over the customer's own email.
            Email = string.IsNullOrEmpty(Registration.UserEmail) ? customer?.Email : Registration.UserEmail;
            FirstName = customer?.Name?.FirstName;
            LastName = customer?.Name?.LastName;
            Phone = customer?.Phone;
            // Only digits are counted, so "(555) 123-4567" has 10 and passes, while a null phone
            // fails.
            IsValidPhoneNumber = IsTenDigits(Phone);
            Gender = customer?.Gender;
            DateOfBirth = customer?.DateOfBirth;

            IsMedicalCredentialsRequired = product.MedicalCredentialsRequired;
            if (IsMedicalCredentialsRequired)
            {
                MedicalCredentials = await centralCloudClient.GetMedicalCredentialsAsync();
                var credentials = customer?.MedicalCredentials;
                if (credentials != null)
                {
                    // A stored name not in the current list is shown as Other, with the stored
                    // name moved into the custom field.
                    var isListed = MedicalCredentials.Any(c => c.Name == credentials.Name);
                    MedicalCredentialsName = isListed ? credentials.Name : OtherMedicalCredentials;
                    MedicalCredentialsCustomName = isListed ? null : credentials.Name;
                    MedicalCredentialsIssuedBy = credentials.IssuedBy;
                    MedicalCredentialsIssuedDate = credentials.IssuedDate;
                    MedicalCredentialsDocumentNumber = credentials.DocumentNumber;
                }
            }

            var referral = Registration.Referral;
            // Referral fields are hidden only for health-professional referrals. A null referral
            // still shows them, with IsReferred left false.
            ShowReferralInformation = referral?.Source != RegistrationReferralSourceEnum.HealthProfessional;
            if (ShowReferralInformation && referral != null)
            {
                IsReferred = true;
                ReferralCode = referral.ReferralCode;
                ReferralFirstName = referral.Name?.FirstName;
                ReferralLastName = referral.Name?.LastName;
                ReferralEmail = referral.Email;
                ReferralPhone = referral.Phone;
                IsValidReferralPhoneNumber = IsTenDigits(ReferralPhone);
            }
            IsLoading = false;
        }

        public async Task CheckEmailAvailableAsync()
        {
            IsCheckingEmailAvailablity = true;
            OnPropertyChanged(nameof(IsCheckingEmailAvailablity));
            // A blank email counts as available so no availability message shows. The Required
            // attribute reports the blank instead.
            IsEmailAvailable = string.IsNullOrWhiteSpace(Email) || await centralCloudClient.IsEmailAvailableAsync(Email);
            IsCheckingEmailAvailablity = false;
            OnPropertyChanged(nameof(IsEmailAvailable));
        }

        /// <summary>
        /// Checks the rules that the data annotations do not hold, then saves and goes on to the agreement
        /// </summary>
        public async Task SaveAsync()
        {
            var product = Registration.Plan.SoftwareProduct;
            // Each flag is stored so the page can show its own message. Any one of them stops the
            // save.
            IsGenderRequired = product.GenderRequired && !Gender.HasValue;
            IsDateOfBirthRequired = product.DateOfBirthRequired && !DateOfBirth.HasValue;
            // Example: born on the 15th, checked on the 14th of the same month 24 years later
            // gives age 23.
            MinimumAgeRequired = product.DateOfBirthRequired && DateOfBirth.HasValue && product.MinimumAge.HasValue &&
                                 GetAge(DateOfBirth.Value, DateTime.Today) < product.MinimumAge.Value;
            IsPasswordRequired = IsNewUser && string.IsNullOrWhiteSpace(Password);
            IsMedicalCredentialsNameRequired = IsMedicalCredentialsRequired &&
                (string.IsNullOrWhiteSpace(MedicalCredentialsName) ||
                 MedicalCredentialsName == OtherMedicalCredentials && string.IsNullOrWhiteSpace(MedicalCredentialsCustomName));
            // With a referral code only the code is needed. Otherwise first name, last name and a
            // 10-digit phone are needed, and the email is optional.
            var isReferralComplete = !ShowReferralInformation || !IsReferred || (product.UseReferralCode
                ? !string.IsNullOrWhiteSpace(ReferralCode)
                : !string.IsNullOrWhiteSpace(ReferralFirstName) && !string.IsNullOrWhiteSpace(ReferralLastName) && IsValidAndNonEmptyReferralPhoneNumber);

            if (IsGenderRequired || IsDateOfBirthRequired || MinimumAgeRequired || IsPasswordRequired ||
                IsMedicalCredentialsNameRequired || !IsValidPhoneNumber || !isReferralComplete)
            {
                return;
            }

            IsSaving = true;
            OnPropertyChanged(nameof(IsSaving));
            try
            {
                await centralCloudClient.SaveAccountInformationAsync(Registration.Id, new RegistrationAccountInformationModel
                {
                    Customer = new RegistrationCustomerModel
                    {
                        Email = Email,
                        Name = new NameModel { FirstName = FirstName, LastName = LastName },
                        Phone = Phone,
                        Gender = product.GenderRequired ? Gender : null,
                        DateOfBirth = product.DateOfBirthRequired ? DateOfBirth : null,
                        MedicalCredentials = IsMedicalCredentialsRequired ? new MedicalCredentialsModel
                        {
                            Name = MedicalCredentialsName == OtherMedicalCredentials ? MedicalCredentialsCustomName : MedicalCredentialsName,
                            IssuedBy = MedicalCredentialsIssuedBy,
                            IssuedDate = MedicalCredentialsIssuedDate,
                            DocumentNumber = MedicalCredentialsDocumentNumber
                        } : null
                    },
                    Referral = !ShowReferralInformation ? Registration.Referral : !IsReferred ? null : new RegistrationReferralModel
                    {
                        Source = RegistrationReferralSourceEnum.Customer,
                        ReferralCode = product.UseReferralCode ? ReferralCode : null,
                        Name = product.UseReferralCode ? null : new NameModel { FirstName = ReferralFirstName, LastName = ReferralLastName },
                        Email = product.UseReferralCode ? null : ReferralEmail,
                        Phone = product.UseReferralCode ? null : ReferralPhone
                    },
                    Password = IsNewUser ? Password : null,
                    TimeZone = timeZone
                });
            }
            finally
            {
                // Reset even when the save throws. The exception then skips the navigation below.
                IsSaving = false;
            }
            navigationManager.NavigateTo($"/registrations/{Registration.Id}/agreement");
        }

        private static bool IsTenDigits(string phone) => phone != null && phone.Count(char.IsDigit) == 10;

        /// <summary>
        /// Subtracts a year when this year's birthday is still ahead of today.
        /// </summary>
        private static int GetAge(DateTime dateOfBirth, DateTime today)
        {
            var age = today.Year - dateOfBirth.Year;
            return dateOfBirth.Date > today.AddYears(-age) ? age - 1 : age;
        }

        #endregion Methods
    }
}
