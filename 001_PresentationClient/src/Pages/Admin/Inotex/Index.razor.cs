/*
 * An admin page, open only to authorized users at /inotexs, that builds its markup by hand: a card
 * holding a paged list of Inotex records, plus a delete confirmation dialog. The list component
 * calls GetData with its search, paging and sort values. GetData fetches a page through the Inotex
 * manager, stores it in data and re-renders so the list gets it. Each row's delete button records
 * the row id and opens the dialog, and a confirmed answer deletes that id and asks the list to
 * reload. Both child components are reached through references captured while rendering.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Shared.Responses.Exhibition.Inotex;
using Presentation.Client.Components.CrudComponents;
using Shared.Wrapper;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Microsoft.AspNetCore.Components.Authorization;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Booth;
using System.Net.Http;
using System.IO;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Shared.Requests.Exhibition.Inotex;
using Presentation.Client.Infrastructure.Managers.Dalsatec;

namespace Presentation.Client.Pages.Admin.Inotex
{
    [Authorize]
    [Route("/inotexs")]
    public class Index : ComponentBase
    {

        [Inject] private IInotexManager _inotexManager { get; set; }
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
        [Inject]
        private IJSRuntime JS { get; set; }
        
        /// <summary>
        /// Empty instance passed to the list component as its Item parameter; the page never fills
        /// it.
        /// </summary>
        InotexResponse item = new InotexResponse();

        private InotexRequest request = new InotexRequest();
 

        /// <summary>
        /// Starts as an empty list so the list component gets a non-null Data before the first
        /// fetch. GetData replaces it whole with each new page.
        /// </summary>
        private PaginatedList<InotexResponse> data = new PaginatedList<InotexResponse>();

        /// <summary>
        /// Assigned by the reference capture at sequence 51 when the Confirm component is rendered.
        /// DeleteItem calls Show on it, so it must not run before the first render.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }
        /// <summary>
        /// Holds the id chosen in DeleteItem until ConfirmDelete reads it, so only one pending
        /// delete is remembered at a time.
        /// </summary>
        private int selectedId { get; set; }

        private ListComponent<InotexResponse> listComponent;

        /// <summary>
        /// Sequence numbers are fixed per source position and must stay the same across renders,
        /// because Blazor diffs frames by them. Gaps in the numbering are harmless.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header ");
            builder.AddContent(4, CMSLoc["RecordsList"]);
            builder.CloseElement();
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-body");

            builder.OpenComponent<ListComponent<InotexResponse>>(8);
            builder.AddAttribute(9, "Item", item);
            builder.AddAttribute(10, "Data", data);
            // The delegate's argument order is search, page, page size, sort direction, sort
            // column, matching GetData's parameters.
            builder.AddAttribute(11, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            builder.AddAttribute(12, "FilterContent", (RenderFragment)(filterBuilder => { }));
            builder.AddAttribute(13, "TableHeader", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenElement(14, "tr");
                headerBuilder.OpenElement(15, "th");
                headerBuilder.AddAttribute(16, "class", "sort-th");
                headerBuilder.AddContent(17, NameLoc["Id"]);
                headerBuilder.CloseElement();
                headerBuilder.OpenElement(19, "th");
                headerBuilder.AddAttribute(20, "class", "sort-th");
                headerBuilder.AddContent(21, NameLoc["Name_Fa"]);
                headerBuilder.CloseElement();
                headerBuilder.OpenElement(23, "th");
                headerBuilder.AddContent(24, CMSLoc["Action"]);
                headerBuilder.CloseElement();
                headerBuilder.CloseElement();
            }));
            // Rows come from the list component's own Data rather than the page's data field, and
            // nothing is rendered while that is null.
            builder.AddAttribute(25, "RowTemplate", (RenderFragment)(rowBuilder =>
            {
                if (listComponent.Data != null)
                {
                    // Each row reuses sequences 26 to 44 on every loop pass. With no key set, rows
                    // are matched by position when the page changes.
                    foreach (var row in listComponent.Data.Items)
                    {
                        rowBuilder.OpenElement(26, "tr");
                        rowBuilder.OpenElement(27, "td");
                        rowBuilder.AddContent(28, row.Id);
                        rowBuilder.CloseElement();
                        rowBuilder.OpenElement(30, "td");
                        rowBuilder.AddContent(31, row.Name_Fa);
                        rowBuilder.CloseElement();
                        rowBuilder.OpenElement(33, "td");
                        rowBuilder.OpenElement(34, "a");
                        rowBuilder.AddAttribute(35, "class", "btn btn-warning  btn-icon  mb-2");
                        rowBuilder.AddAttribute(36, "href", "/inotex/edit/" + row.Id.ToString());
                        rowBuilder.AddAttribute(37, "title", CMSLoc["Edit"]);
                        rowBuilder.AddMarkupContent(38, "<i class=\"fa fa-pencil\"></i>");
                        rowBuilder.CloseElement();
                        rowBuilder.OpenElement(40, "a");
                        rowBuilder.AddAttribute(41, "class", "btn btn-danger  btn-icon  mb-2");
                        // The lambda captures the loop variable row, which is fresh on each pass,
                        // so every button passes its own row's Id.
                        rowBuilder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(row.Id)));
                        rowBuilder.AddAttribute(43, "title", CMSLoc["Delete"]);
                        rowBuilder.AddMarkupContent(44, "<i class=\"fa fa-trash\"></i>");
                        rowBuilder.CloseElement();
                        rowBuilder.CloseElement();
                        rowBuilder.CloseElement();
                    }
                }
            }));
            // Stores the rendered list instance so RowTemplate and ConfirmDelete can call into it.
            builder.AddComponentReferenceCapture(45, value => listComponent = (ListComponent<InotexResponse>)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            // The dialog is rendered after the card closes, so it sits beside the card rather than
            // inside it.
            builder.OpenComponent<Confirm>(47);
            builder.AddAttribute(48, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(49, "ConfirmationTitle", (string)CMSLoc["Confirm delete"]);
            builder.AddAttribute(50, "ConfirmationMessage", (string)CMSLoc["Are you sure you want to delete?"]);
            builder.AddComponentReferenceCapture(51, value => deleteConfirmation = (Confirm)value);
            builder.CloseComponent();
        }
        
        /// <summary>
        /// Only page, page size and search are sent to the manager. For example, curPage 2,
        /// pageSize 10 and search "abc" lead to GetAllAsync(2, 10, "abc").
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {

            IResult<PaginatedList<InotexResponse>> result = await _inotexManager.GetAllAsync(
                curPage,
                pageSize,
                search);

            // When the call fails, data keeps the previous page and nothing re-renders.
            if (result.Succeeded)
            {
                data = result.Data;
                // GetData is passed as a plain delegate, not an EventCallback, so the page does
                // not re-render by itself. This call pushes the new data into the list component's
                // parameters.
                StateHasChanged();
            }

        }
        /// <summary>
        /// Only opens the dialog; the delete itself waits for ConfirmDelete.
        /// </summary>
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }
        /// <summary>
        /// Runs when the dialog reports its result through ConfirmationChanged; false does nothing.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                // Deletes whatever id DeleteItem stored last.
                IResult<string> result = await _inotexManager.DeleteAsync(selectedId);
                if (result.Succeeded)
                {
                    // After a successful delete the list reloads. On failure the table stays as it
                    // was and no message is shown.
                    await listComponent.RefreshData();
                }
            }
        }
    }
}
