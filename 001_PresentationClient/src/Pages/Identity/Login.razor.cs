/*
 * Signs the user in with the bound request through the authentication manager. On success, the
 * manager has already stored the token and user and raised a state change, and the page navigates
 * to the root path. On failure, it stays put and keeps the failure's title in error for display.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Shared.Requests.Identity;
using Shared.Resources;

namespace Presentation.Client.Pages.Identity
{
    /// <summary>Sign-in with mobile and password; on success the user goes to the dashboard.</summary>
    public partial class Login
    {
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }

        /// <summary>
        /// One request object serves every submit, so values entered before a failed attempt are
        /// still there for the next try.
        /// </summary>
        private TokenRequest request = new();
        private string error;

        private async Task SubmitAsync()
        {
            var result = await _authenticationManager.Login(request);
            if (result.Succeeded)
            {
                _navigationManager.NavigateTo("/");
            }
            else
            {
                // Title comes from ResultExtensions: the server's "title", its first "messages"
                // entry, or the HTTP reason phrase.
                error = result.Title;
            }
        }
    }
}
