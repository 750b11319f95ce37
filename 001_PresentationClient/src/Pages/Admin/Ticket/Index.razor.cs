/*
 * Shows a paged list of tickets on the authorized /tickets route and lets the user delete one
 * after confirming. GetData loads a page through the ticket manager into the data field and
 * re-renders. Deletion takes two steps: DeleteItem records the chosen id in selectedId and opens
 * the confirmation dialog. ConfirmDelete then receives the yes/no answer, deletes that stored id
 * and asks the list component to refresh.
 */
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Presentation.Client.Components.CrudComponents;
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
using Shared.Requests.Exhibition.BootcampRegistration;
using Shared.Requests.Exhibition.Booth;
using Shared.Requests.Exhibition.Form;
using Shared.Requests.Exhibition.Ticket;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.BootcampRegistration;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Form;
using Shared.Responses.Exhibition.Ticket;
using Shared.Wrapper;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.Ticket
{
    [Authorize]
    [Route("/tickets")]
    public partial class Index
    {
        #region Property

        /// <summary>
        /// Confirmation dialog opened by DeleteItem; the user's choice is handled by ConfirmDelete.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }
        ListComponent<TicketResponse> listComponent;

        /// <summary>
        /// Carries the id from DeleteItem to ConfirmDelete. A second DeleteItem before confirming
        /// overwrites it, so only the latest id is deleted.
        /// </summary>
        int selectedId;

        #endregion

        #region Injects

        [Inject] private ITicketManager _ticketManager { get; set; }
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

        #endregion

        #region Fields

        TicketResponse item = new();
        /// <summary>
        /// Current page of tickets. It starts empty and is replaced only when a fetch succeeds, so
        /// a failed call leaves the previous page in place.
        /// </summary>
        PaginatedList<TicketResponse> data = new();

        #endregion

        #region GetData

        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            // Only curPage and pageSize reach the manager. The search and sort arguments are
            // accepted here but are not passed on.
            var data = await _ticketManager.GetAllAsync(curPage, pageSize);
            if (data.Succeeded)
            {
                // The local variable named data hides the field, so this. is needed to store the
                // page in the component's state.
                this.data = data.Data;
                // The assignment happens after an await, so the page re-renders explicitly to show
                // the new data.
                StateHasChanged();
            }
        }

        #endregion

        #region Delete

        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                // Deletes the id stored by DeleteItem rather than one passed in with the
                // confirmation.
                var response = await _ticketManager.DeleteAsync(selectedId);
                if (response.Succeeded)
                {
                    // The list reloads only after a successful delete. A declined dialog or a
                    // failed delete leaves the list unchanged and shows no message here.
                    await listComponent.RefreshData();
                }
            }
        }

        #endregion
    }
}
