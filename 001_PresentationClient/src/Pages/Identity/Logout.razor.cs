/*
 * Signs out when the page initializes. The manager clears the stored token, refresh token and
 * user, and drops the Bearer header. Only after that finishes does the page navigate to /login.
 */
using Microsoft.AspNetCore.Components;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;

namespace Presentation.Client.Pages.Identity
{
    /// <summary>Signs the user out and goes to the sign-in page.</summary>
    public partial class Logout
    {
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await _authenticationManager.Logout();
            _navigationManager.NavigateTo("/login");
        }
    }
}
