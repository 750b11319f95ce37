/*
 * Admin page that lists the submissions made against one form, shows that form's details, exports
 * the submissions as a CSV download and deletes entries after a confirmation. When the route's
 * form id changes, it loads the first page of ten submissions and the form's details, and records
 * the loaded id in _formId so later parameter updates with the same id skip the fetch. Paging
 * requests go through GetData, which reloads both the page and the form details. Deleting takes
 * two steps: DeleteItem stores the id and opens the dialog, then ConfirmDelete acts on that stored
 * id.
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
namespace Presentation.Client.Pages.Admin.SubmitForm
{
    [Authorize]
    [Route("/submitforms/{formId:int}")]
    public partial class Index : ComponentBase
    {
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
        /// <summary>
        /// ExportExcel uses this client; the _httpClient injected above is a separate property of
        /// the same type.
        /// </summary>
        [Inject]
        private HttpClient HttpClient { get; set; }
        #region Member Properties
        /// <summary>
        /// Starts as an empty object so bindings have a value before the details arrive.
        /// </summary>
        public FormWithOutInputsResponse formResponse { get; set; } = new ();
        [Parameter]
        public int FormId { get; set; }
        /// <summary>
        /// Last form id whose data was requested. It defaults to 0, so a FormId of 0 equals it on
        /// the first pass and nothing loads.
        /// </summary>
        public int _formId { get; set; }
        GetAllSubmitFormResponse item = new();

        /// <summary>
        /// Starts as an empty page. A failed fetch leaves the previous page in place.
        /// </summary>
        PaginatedList<GetAllSubmitFormResponse> data = new();
        /// <summary>
        /// ConfirmDelete calls RefreshData on this, so it must be set before a delete is confirmed.
        /// </summary>
        Components.CrudComponents.ListComponent<GetAllSubmitFormResponse> listComponent;

        #endregion Member Properties

        #region Component Properties


        /// <summary>
        /// Must be set before DeleteItem runs, because DeleteItem calls Show on it.
        /// </summary>
        private Confirm deleteConfirmation { get; set; } 
        #endregion Component Properties
        #region Component Properties

       

        /// <summary>
        /// Written by DeleteItem and read later by ConfirmDelete, which is why the id is kept on
        /// the component between the two calls.
        /// </summary>
        private int selectedId { get; set; }

        #endregion Component Properties

        #region Component Functions
        protected override async Task OnParametersSetAsync()
        {

            // The guard skips refetching when parameters are set again with the same form id. For
            // example, FormId 5 after 5 does nothing, and 7 after 5 reloads.
            if(_formId!= FormId)
            {
                // Always fetches page 1 with 10 rows for a newly selected form.
                var result = await _formManager.GetAllSubmitForms(FormId,1,10);

                if (result.Succeeded)
                {
                    data = result.Data;
                    // Re-renders as soon as the list arrives, without waiting for the form details
                    // request.
                    StateHasChanged();
                }
                var bresult = await _formManager.GetFormByIdAsync(FormId);
                if (bresult.Succeeded)
                {
                    formResponse = bresult.Data;
                    StateHasChanged();
                }
                // Recorded even when both requests failed, so a failed load is not retried until
                // the form id changes.
                _formId = FormId;
            }
           
            

        }
        /// <summary>
        /// Fetches the requested page and size for the current FormId, then refreshes the form
        /// details as well.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _formManager.GetAllSubmitForms(FormId,curPage, pageSize);

            if (result.Succeeded)
            {
                data = result.Data;
                StateHasChanged();
            }
            var bresult = await _formManager.GetFormByIdAsync(FormId);
            if (bresult.Succeeded)
            {
                formResponse = bresult.Data;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Opens the dialog only. Nothing is deleted until ConfirmDelete receives true.
        /// </summary>
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }
        protected async Task ExportExcel()
        {
            // GetByteArrayAsync throws on a non-success status, so no download starts in that
            // case.
            var i = await HttpClient.GetByteArrayAsync(Presentation.Client.Infrastructure.Routes.Url.CoreApi + "/v1/fa/Admin/Export/SubmitFormById/" + FormId.ToString());
            // Passes the bytes, a file name and the text/csv content type to the JavaScript
            // function DownloadFromByteArray.
            await this.JS.InvokeVoidAsync("DownloadFromByteArray", i, "Users.csv", "text/csv");

        }

        /// <summary>
        /// Acts only when the dialog returns true, and uses the id that DeleteItem stored.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {

            if (deleteConfirmed)
            {
                var response = await _formManager.DeleteFormAsync(selectedId);
                if (response.Succeeded)
                {
                    // Reloads the list only after a successful delete, so a failed delete leaves
                    // the shown rows unchanged.
                    await listComponent.RefreshData();
                }
            }
        }

        #endregion Component Functions


    }
}
