/*
 * Admin page that lists ticket groups page by page and deletes one after confirmation. Rows reach
 * the page only through GetData, which asks the ticket group manager for a given page number and
 * size and keeps the previous page when the request fails. Deleting takes two steps: DeleteItem
 * records the id and shows the confirmation dialog, and ConfirmDelete deletes that id and asks the
 * list component to reload.
 */
using AutoMapper;
using Blazored.LocalStorage;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Extensions;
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
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Shared.Responses.Exhibition.Form;
using Shared.Resources;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared.Wrapper;
using Shared.Responses.Exhibition.TicketGroup;
using Shared.Resources.Exhibition;
using Microsoft.JSInterop;
namespace Presentation.Client.Pages.Admin.TicketGroup
{
    [Authorize]
    [Route("/ticketGroups")]
    public partial class Index : ComponentBase
    {
        /// <summary>
        /// The only manager this page calls, both for fetching pages and for deleting.
        /// </summary>
        [Inject] private ITicketGroupManager _ticketGroupManager { get; set; }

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
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        #region Member Properties
        TicketGroupResponse item = new();
        /// <summary>
        /// Starts as an empty page so the list can render before the first fetch returns.
        /// </summary>
        PaginatedList<TicketGroupResponse> data = new();
        /// <summary>
        /// ConfirmDelete calls RefreshData on this, so it must be set before a delete is confirmed.
        /// </summary>
        Components.CrudComponents.ListComponent<TicketGroupResponse> listComponent;

        #endregion Member Properties

        #region Component Properties


        /// <summary>
        /// DeleteItem calls Show on this, so it must be set before DeleteItem runs.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }
        #endregion Component Properties
        #region Component Properties

      

        /// <summary>
        /// Carries the chosen id from DeleteItem to ConfirmDelete across the dialog round trip.
        /// </summary>
        private int selectedId { get; set; }

        #endregion Component Properties

        #region Component Functions

        /// <summary>
        /// Passes only the page number and page size on to the manager.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _ticketGroupManager.GetAllAsync(curPage, pageSize);

            // On failure data is not replaced, so the previous page stays on screen.
            if (result.Succeeded)
            {
                data = result.Data;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Stores the id before showing the dialog, because the dialog's answer is handled later in
        /// ConfirmDelete.
        /// </summary>
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }

     

        /// <summary>
        /// A false answer, such as a cancelled dialog, does nothing.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {

            if (deleteConfirmed)
            {
                // Deletes the id stored by the most recent DeleteItem call.
                var response = await _ticketGroupManager.DeleteAsync(selectedId);
                if (response.Succeeded)
                {
                    // Refreshes only after the server reports success.
                    await listComponent.RefreshData();
                }
            }
        }

        #endregion Component Functions


    }
}
