/*
 * Code-behind for an admin page that lists pages in a paginated table and deletes them after
 * confirmation. GetData asks the page manager for one page of results and stores it in data for
 * the markup to render. Deletion happens in two steps. DeleteItem records the chosen id and opens
 * the confirmation dialog, then ConfirmDelete deletes that id and reloads the list through the
 * list component.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Page;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Requests.Exhibition.Page;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Page;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Page;

public partial class Index
{
    [Inject]
    private IPageManager _pageManager { get; set; }

    [Inject]
    private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }

    [Inject]
    private IPaymentManager _paymentManager { get; set; }

    [Inject]
    private IBoothManager _boothManager { get; set; }

    [Inject]
    private IFormManager _formManager { get; set; }

    [Inject]
    private IUserManager _userManager { get; set; }

    [Inject]
    private IRoleManager _roleManager { get; set; }

    [Inject]
    private PreferenceManager _preferenceManager { get; set; }

    [Inject]
    private IHttpInterceptorManager _interceptor { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    [Inject]
    private IAuthorizationService _authorizationService { get; set; }

    [Inject]
    private Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }

    [Inject]
    private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }

    [Inject]
    private NavigationManager _navigationManager { get; set; }

    [Inject]
    private Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }

    [Inject]
    private Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }

    [Inject]
    private IStringLocalizer<MenuResource> MenuLoc { get; set; }

    [Inject]
    private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }

    [Inject]
    private IStringLocalizer<BoothResource> BoothLoc { get; set; }

    [Inject]
    private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }

    [Inject]
    private IStringLocalizer<CMSResource> CMSLoc { get; set; }

    [Inject]
    IJSRuntime JS { get; set; }


    private PageResponse item = new PageResponse();
    PageRequest request = new PageRequest();
    /// <summary>
    /// Starts as an empty list so the page has something to render before the first fetch
    /// completes; GetData replaces it as a whole.
    /// </summary>
    PaginatedList<PageResponse> data = new PaginatedList<PageResponse>();
    private ListComponent<PageResponse> listComponent;

    /// <summary>
    /// Only the search text, page number and page size reach the page manager. On a failed
    /// response, data keeps its previous contents and no re-render is requested, so the table keeps
    /// showing the last successful result.
    /// </summary>
    private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
    {
        var response = await _pageManager.GetAllAsync(curPage, pageSize, search);
        if (response.Succeeded)
        {
            data = response.Data;
            // Requests a re-render so the newly assigned data is drawn.
            this.StateHasChanged();
        }

    }


    private Confirm deleteConfirmation { get; set; }
    /// <summary>
    /// Stores the id before opening the dialog, because ConfirmDelete reads selectedId once the
    /// dialog answers.
    /// </summary>
    protected void DeleteItem(int Id)
    {
        selectedId = Id;
        deleteConfirmation.Show();
    }
    int selectedId { get; set; }

    protected async Task ConfirmDelete(bool deleteConfirmed)
    {
        // A cancelled dialog or a failed delete leaves the list untouched. Only a successful
        // delete asks the list component to reload, so the table stops showing the removed page.
        if (deleteConfirmed)
        {
            var response = await _pageManager.DeleteAsync(selectedId);
            if (response.Succeeded)
            {
                await listComponent.RefreshData();
            }
        }
    }
}
