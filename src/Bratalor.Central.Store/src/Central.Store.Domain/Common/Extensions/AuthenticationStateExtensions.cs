using Microsoft.AspNetCore.Components.Authorization;

namespace Bratalor.Central.Store.Domain.Common.Extensions
{
    public static class AuthenticationStateExtensions
    {
        /// <summary>
        /// The signed-in user's id (the "sub" claim), or null when nobody is signed in
        /// </summary>
        public static string GetUserId(this AuthenticationState authenticationState) =>
            authenticationState?.User?.Identity?.IsAuthenticated == true
                ? authenticationState.User.FindFirst("sub")?.Value
                : null;
    }
}
