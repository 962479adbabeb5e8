// A stand-in for the phone input of the Bratalor Blazor component library, which is not published.
using Microsoft.AspNetCore.Components;


namespace Bratalor.Blazor.Components.Phone
{
    /// <summary>
    /// A phone number input that reports the number typed and whether it is valid: ten digits, punctuation left out
    /// </summary>
    public partial class PhoneComponent : ComponentBase
    {
        private readonly string Id = $"Phone{Guid.NewGuid():N}";

        [Parameter]
        public string PhoneNumber { get; set; }

        [Parameter]
        public EventCallback<string> PhoneNumberChanged { get; set; }

        [Parameter]
        public bool IsValidPhoneNumber { get; set; }

        [Parameter]
        public EventCallback<bool> IsValidPhoneNumberChanged { get; set; }

        private async Task PhoneNumberInputAsync(ChangeEventArgs args)
        {
            PhoneNumber = args.Value?.ToString();
            IsValidPhoneNumber = PhoneNumber != null && PhoneNumber.Count(char.IsDigit) == 10 &&
                                 PhoneNumber.All(c => char.IsDigit(c) || " ()-.+".Contains(c));
            await PhoneNumberChanged.InvokeAsync(PhoneNumber);
            await IsValidPhoneNumberChanged.InvokeAsync(IsValidPhoneNumber);
        }
    }
}
