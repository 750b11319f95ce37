/*
 * Admin page that lists mentor registrations page by page and lets a signed-in user delete one
 * after confirming. GetData asks the mentor manager for one page, stores it in data and re-renders
 * the page. Deleting takes two steps that share selectedId. DeleteItem records the chosen id and
 * opens the confirmation dialog, then ConfirmDelete acts on that stored id, so the answer applies
 * to the row chosen most recently.
 */
using System.Net.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Mentor;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Mentor;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.MenorRegister;

[Authorize]
[Route("/mentor/registers")]
public partial class Index
{
    #region برای اینجکت کردن سرویسها به پیج

    [Inject] IMentorManager _mentorManager { get; set; }
    [Inject] IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
    [Inject] IPaymentManager _paymentManager { get; set; }
    [Inject] IBoothManager _boothManager { get; set; }
    [Inject] IFormManager _formManager { get; set; }
    [Inject] Infrastructure.Managers.Identity.Users.IUserManager _userManager { get; set; }
    [Inject] Infrastructure.Managers.Identity.Roles.IRoleManager _roleManager { get; set; }
    [Inject] Infrastructure.Managers.Preferences.PreferenceManager _preferenceManager { get; set; }
    [Inject] Infrastructure.Managers.Interceptors.IHttpInterceptorManager _interceptor { get; set; }
    [Inject] HttpClient _httpClient { get; set; }
    [Inject] IAuthorizationService _authorizationService { get; set; }
    [Inject] Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }
    [Inject] Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
    [Inject] NavigationManager _navigationManager { get; set; }
    [Inject] Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }
    [Inject] Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }
    [Inject] IStringLocalizer<MenuResource> MenuLoc { get; set; }
    [Inject] IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
    [Inject] IStringLocalizer<BoothResource> BoothLoc { get; set; }
    [Inject] IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
    [Inject] IStringLocalizer<CMSResource> CMSLoc { get; set; }
    [Inject] IJSRuntime JS { get; set; }

    #endregion

    /// <summary>
    /// Used after a successful delete to reload the list shown on screen.
    /// </summary>
    ListComponent<RegisterMentorResponse> listComponent;

    private RegisterMentorResponse item = new();
    /// <summary>
    /// Starts as an empty list so the page can render before the first page arrives.
    /// </summary>
    private PaginatedList<RegisterMentorResponse> data = new();
    private Confirm deleteConfirmation { get; set; }
    /// <summary>
    /// DeleteItem writes this and ConfirmDelete reads it, so it holds the last row the user picked.
    /// </summary>
    private int selectedId { get; set; }


    private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
    {
        var response = await _mentorManager.GetAllMentorRegistersAsync(curPage, pageSize);
        // On failure, data keeps the page it already had and nothing else changes.
        if (response.Succeeded)
        {
            data = response.Data;
            // Forces a re-render so the newly loaded page appears.
            StateHasChanged();
        }
    }

    protected void DeleteItem(int Id)
    {
        selectedId = Id;
        // This only opens the dialog, and the delete waits for ConfirmDelete.
        deleteConfirmation.Show();
    }

    protected async Task ConfirmDelete(bool deleteConfirmed)
    {
        // A false answer, such as a cancel, leaves the list and the stored id unchanged.
        if (deleteConfirmed)
        {
            var response = await _mentorManager.DeleteAsync(selectedId);
            // A failed delete skips the reload, so the row stays listed.
            if (response.Succeeded)
            {
                // The list is reloaded from the server rather than by removing the row locally.
                await listComponent.RefreshData();
            }
        }
    }
}
