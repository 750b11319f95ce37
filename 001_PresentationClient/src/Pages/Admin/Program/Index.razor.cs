/*
 * Backs an admin page that lists programs page by page and deletes one after the user confirms.
 * GetData fetches a page through the program manager and stores it in data. DeleteItem records the
 * chosen id and opens the confirmation dialog, and ConfirmDelete then deletes that stored id and
 * asks the list component to reload. DeleteItem has to run before ConfirmDelete, because
 * selectedId is the only state the two share.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Program;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Program
{
    [Authorize]
    public partial class Index
    {
        /// <summary>
        /// ConfirmDelete calls RefreshData on this component to reload the list after a successful
        /// delete.
        /// </summary>
        private Presentation.Client.Components.CrudComponents.ListComponent<global::Shared.Responses.Exhibition.Program.ProgramResponse> listComponent;
        private Presentation.Client.Components.CrudComponents.Confirm deleteConfirmation;
        /// <summary>
        /// Carries the chosen id from DeleteItem to ConfirmDelete, and stays 0 until an item has
        /// been chosen.
        /// </summary>
        private int selectedId { get; set;}
        private ProgramResponse item = new ProgramResponse();
        /// <summary>
        /// Starts as an empty list and is replaced only when a fetch succeeds, so a failed fetch
        /// keeps the previous page.
        /// </summary>
        private PaginatedList<ProgramResponse> data = new PaginatedList<ProgramResponse>();

        [Inject] private IProgramManager _programManager { get; set; }
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private IRoleManager _roleManager { get; set; }
        [Inject] private PreferenceManager _preferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject] private ILocalStorageService _localStorage { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

        /// <summary>
        /// Only curPage and pageSize are sent to the manager; the search and sort arguments do not
        /// affect the request.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _programManager.GetAllAsync(curPage, pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                // Asks Blazor to re-render so the newly assigned page is shown.
                StateHasChanged();
            }
        }
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            // Nothing is deleted here; the id waits in selectedId until ConfirmDelete is called.
            deleteConfirmation.Show();
        }
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                // Deletes the id stored by DeleteItem. If the user declined, no request is sent at
                // all.
                var response = await _programManager.DeleteAsync(selectedId);
                if (response.Succeeded)
                {
                    // Reloads the list so the removed item disappears. This is skipped when the
                    // delete fails, so the list stays as it was and no message is shown.
                    await listComponent.RefreshData();
                }
            }
        }
    }
}
