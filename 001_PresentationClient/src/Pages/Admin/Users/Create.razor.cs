/*
 * Sends the bound user request to the user manager when the form is submitted, then either returns
 * to the user list or keeps the page with the failure title shown.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Shared.Requests.Identity;
using Shared.Resources;

namespace Presentation.Client.Pages.Admin.Users
{
    /// <summary>Adds a user by mobile number, with names, email and an optional password.</summary>
    [Authorize]
    [Route("/user/create")]
    public partial class Create
    {
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        private AddEditUserRequest request = new();
        private bool requesting;
        private int requestStatus;
        private string requestFailedError;

        private async Task SubmitForm()
        {
            // True only while the add call is awaited, so the page can show it is busy.
            requesting = true;
            var result = await _userManager.AddUserAsync(request);
            requesting = false;
            if (result.Succeeded)
            {
                // Status 1 means success and 2 means failure; the page reads these to choose what
                // to show.
                requestStatus = 1;
                _navigationManager.NavigateTo("/users");
            }
            else
            {
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }
    }
}
