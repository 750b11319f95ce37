/*
 * Backs an authorized admin page at /locations that lists locations a page at a time and deletes
 * one after confirmation. GetData loads a page from the location manager into data and re-renders.
 * Deleting takes two steps that share selectedId: DeleteItem records the chosen id and opens the
 * confirmation dialog, then ConfirmDelete reads that id, so DeleteItem must run first. After a
 * successful delete, the list component is told to refresh.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Location;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Wrapper;
using Presentation.Client.Infrastructure.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Wrapper;
using Blazored.LocalStorage;
using Shared.Responses.Exhibition.Location;

namespace Presentation.Client.Pages.Admin.Location
{
    [Authorize]
    [Route("/locations")]

    public partial class  Index
    {

        [Inject] private ILocationManager _locationManager { get; set; }
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private IRoleManager? _roleManager { get; set; }
        [Inject] private PreferenceManager _preferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; } = default!;
        [Inject] private HttpClient _httpClient { get; set; } = default!;
        [Inject] private IAuthorizationService _authorizationService { get; set; } = default!;
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; } = default!;
        [Inject] private ILocalStorageService _localStorage { get; set; } = default!;
        [Inject] private NavigationManager _navigationManager { get; set; } = default!;
        [Inject] private IAccountManager _accountManager { get; set; } = default!;
        [Inject] private IAuthenticationManager _authenticationManager { get; set; } = default!;
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        /// <summary>
        /// DeleteItem calls Show on this dialog. Nothing in this class assigns it, so it must be
        /// set before DeleteItem runs or that call throws.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }

        LocationResponse item = new LocationResponse();


        /// <summary>
        /// Starts as an empty list, so anything rendered before the first successful load has an
        /// empty page to show.
        /// </summary>
        PaginatedList<LocationResponse> data = new PaginatedList<LocationResponse>();

        private ListComponent<LocationResponse> listComponent;

        /// <summary>
        /// Holds the id from DeleteItem until ConfirmDelete uses it. Calling DeleteItem again
        /// before confirming replaces it, and only the latest id is deleted.
        /// </summary>
        private int selectedId { get; set; }



        /// <summary>
        /// Only curPage and pageSize are passed to the manager; search, sortDir and sortColumnName
        /// are accepted but not forwarded. If the call fails, data keeps its previous page and no
        /// re-render is requested.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {

            var result = await _locationManager.GetAllAsync(curPage,pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                // Requests a re-render so the page shows the newly assigned data.
                StateHasChanged();
            }
        }


        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }
        /// <summary>
        /// Receives the dialog's answer, and false does nothing. With true, if DeleteItem(7) ran
        /// earlier, location 7 is deleted. A failed delete leaves the list unchanged and shows no
        /// message here.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {

                var result = await _locationManager.DeleteAsync(selectedId);
                if (result.Succeeded)
                {
                    // Refreshes the list so the deleted row disappears. Nothing in this class
                    // assigns listComponent, so it must be set before a delete succeeds.
                    await listComponent.RefreshData();
                }
            }
        }


    }
}
