/*
 * Renders an authorized page at /executives showing a card that holds a paginated ListComponent of
 * ExecutiveResponse rows, plus a Confirm dialog used for deletion. The list component calls
 * GetData to load a page from the executive manager, and the result is stored in data and pushed
 * back to the list by re-rendering. A row's delete button records that row's Id in selectedId and
 * opens the dialog; a confirmed answer deletes that Id and asks the list to reload. Both
 * listComponent and deleteConfirmation are set only by reference captures during rendering, so the
 * delete flow depends on the page having rendered at least once.
 */
using System.Net.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Shared.Wrapper;
using Presentation.Client.Components.CrudComponents;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Authentication;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Rendering;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Presentation.Client.Infrastructure.Managers.Payment;
using Shared.Responses.Exhibition.Executive;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using System.Net.Http.Json;
using Shared.Responses.Identity;
using System;
using System.Threading.Tasks;
using Shared.Resources;
using Shared.Resources.Exhibition;

namespace Presentation.Client.Pages.Admin.Executive
{
    [Authorize]
    [Route("/executives")]
    public class Index : ComponentBase
    {
        #region Managers
        [Inject]
        private IExecutiveManager _executiveManager { get; set; }
        [Inject]
        private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject]
        private IPaymentManager _paymentManager { get; set; }
        [Inject]
        private IBoothManager _boothManager { get; set; }
        [Inject]
        private IFormManager _formManager { get; set; }
        [Inject]
        private Presentation.Client.Infrastructure.Managers.Identity.Users.IUserManager _userManager { get; set; }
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
        private BlazorHeroStateProvider _stateProvider { get; set; }

        [Inject]
        private ILocalStorageService _localStorage { get; set; }
        [Inject]
        private NavigationManager _navigationManager { get; set; }
        [Inject]
        private IAccountManager _accountManager { get; set; }
        [Inject]
        private IAuthenticationManager _authenticationManager { get; set; }
        #endregion

        #region Loc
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

        #endregion

        [Inject]
        private IJSRuntime JS { get; set; }

        /// <summary>
        /// Passed to the list component as its Item parameter; it stays a fresh empty instance and
        /// is never filled here.
        /// </summary>
        private ExecutiveResponse item = new ExecutiveResponse();
        /// <summary>
        /// Assigned by the reference capture at sequence 18, so it is null until the first render
        /// completes.
        /// </summary>
        private Presentation.Client.Components.CrudComponents.Confirm deleteConfirmation { get; set; }
        /// <summary>
        /// Carries the chosen row Id from DeleteItem to ConfirmDelete across the dialog round trip;
        /// it keeps its last value, starting at 0.
        /// </summary>
        private int selectedId { get; set; }
        /// <summary>
        /// Starts as an empty page and is replaced only when GetData gets a successful response.
        /// </summary>
        private PaginatedList<ExecutiveResponse> data = new PaginatedList<ExecutiveResponse>();
        /// <summary>
        /// Matches the five-argument delegate the list component expects, but only curPage and
        /// pageSize are forwarded to GetAllAsync, so search and sort values have no effect on the
        /// request.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var response = await _executiveManager.GetAllAsync(curPage, pageSize);
            // On failure, data keeps the previous page and no re-render is requested.
            if (response.Succeeded)
            {
                data = response.Data;
                // GetData runs as a plain delegate called by the child rather than as this
                // component's event handler, so an explicit re-render is needed for the new data
                // to reach the list's Data parameter.
                StateHasChanged();
            }
        }
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }
        /// <summary>
        /// Handles the dialog's answer; a false answer does nothing, and a failed delete leaves the
        /// list unchanged without showing any message.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var response = await _executiveManager.DeleteAsync(selectedId);
                if (response.Succeeded)
                {
                    // Reloads through the captured list component so the deleted row disappears.
                    await listComponent.RefreshData();
                }
            }
        }

        /// <summary>
        /// Captured at sequence 13; BuildTableRows reads its Data rather than this page's data
        /// field.
        /// </summary>
        private Presentation.Client.Components.CrudComponents.ListComponent<ExecutiveResponse> listComponent;

        /// <summary>
        /// Literal sequence numbers stay the same on every render, which lets Blazor's diffing
        /// match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header ");
            builder.AddContent(4, (string)CMSLoc["RecordsList"]);
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-body");
            builder.OpenComponent<ListComponent<ExecutiveResponse>>(7);
            builder.AddAttribute(8, "Item", item);
            builder.AddAttribute(9, "Data", data);
            // The method group is wrapped in an explicit Func because AddAttribute takes an object
            // and would not infer the delegate type.
            builder.AddAttribute(10, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            // Casting the methods to RenderFragment lets the list component invoke them as child
            // content.
            builder.AddAttribute(11, "TableHeader", (RenderFragment)BuildTableHeader);
            builder.AddAttribute(12, "RowTemplate", (RenderFragment)BuildTableRows);
            builder.AddComponentReferenceCapture(13, value => listComponent = (ListComponent<ExecutiveResponse>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // Placed outside the card div, as a sibling of it, so the dialog is not nested inside
            // the card.
            builder.OpenComponent<Confirm>(14);
            // Creating the callback with this as receiver makes the page re-render after
            // ConfirmDelete finishes.
            builder.AddAttribute(15, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(16, "ConfirmationTitle", (string)CMSLoc["Confirm delete"]);
            builder.AddAttribute(17, "ConfirmationMessage", (string)CMSLoc["Are you sure you want to delete?"]);
            builder.AddComponentReferenceCapture(18, value => deleteConfirmation = (Confirm)value);
            builder.CloseComponent();
        }

        private void BuildTableHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "tr");

            builder.OpenElement(1, "th");
            builder.AddAttribute(2, "class", "sort-th");
            builder.AddContent(3, (string)NameLoc["Id"]);
            builder.CloseElement();

            builder.OpenElement(4, "th");
            builder.AddAttribute(5, "class", "sort-th");
            builder.AddContent(6, (string)NameLoc["Fullname_Fa"]);
            builder.CloseElement();

            builder.OpenElement(7, "th");
            builder.AddAttribute(8, "class", "sort-th");
            builder.AddContent(9, (string)NameLoc["Fullname_En"]);
            builder.CloseElement();

            builder.OpenElement(10, "th");
            builder.AddContent(11, (string)CMSLoc["Action"]);
            builder.CloseElement();

            builder.CloseElement();
        }

        private void BuildTableRows(RenderTreeBuilder builder)
        {
            // No rows are emitted until the list component holds a page.
            if (listComponent.Data == null)
            {
                return;
            }

            // Each row gets one table row with Id, both names and two action buttons.
            foreach (var row in listComponent.Data.Items)
            {
                // Every loop iteration reuses sequences 0 to 17; without keys, Blazor matches rows
                // by position when the list changes.
                builder.OpenElement(0, "tr");

                builder.OpenElement(1, "td");
                builder.AddContent(2, row.Id);
                builder.CloseElement();

                builder.OpenElement(3, "td");
                builder.AddContent(4, row.Name_Fa);
                builder.CloseElement();

                builder.OpenElement(5, "td");
                builder.AddContent(6, row.Name_En);
                builder.CloseElement();

                builder.OpenElement(7, "td");

                builder.OpenElement(8, "a");
                builder.AddAttribute(9, "class", "btn btn-warning  btn-icon  mb-2");
                // Builds the edit link from the row Id, so a row with Id 7 links to
                // "/executive/edit/7".
                builder.AddAttribute(10, "href", "/executive/edit/" + row.Id.ToString());
                builder.AddAttribute(11, "title", (string)CMSLoc["Edit"]);
                // Inserted as raw markup so the icon tag is rendered rather than shown as text.
                builder.AddMarkupContent(12, "<i class=\"fa fa-pencil\"></i>");
                builder.CloseElement();

                builder.OpenElement(13, "a");
                builder.AddAttribute(14, "class", "btn btn-danger  btn-icon  mb-2");
                // The foreach variable is fresh in each iteration, so each lambda keeps its own
                // row and the button passes that row's Id to DeleteItem.
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(row.Id)));
                builder.AddAttribute(16, "title", (string)CMSLoc["Delete"]);
                builder.AddMarkupContent(17, "<i class=\"fa fa-trash\"></i>");
                builder.CloseElement();

                builder.CloseElement();

                builder.CloseElement();
            }
        }
    }
}
