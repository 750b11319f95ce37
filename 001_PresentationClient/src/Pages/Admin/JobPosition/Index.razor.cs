/*
 * Renders a page at /jobPositions that shows job positions in a paged table and deletes a row
 * after the user confirms. BuildRenderTree places a ListComponent, gives it GetData for loading
 * pages plus header and row fragments, and captures references to both the list and a Confirm
 * dialog. Rows are drawn from the list's own Data, not from this page's data field. A delete click
 * stores the row id in selectedId and opens the dialog, so DeleteItem must run before
 * ConfirmDelete reads that id. After a successful delete, the list is refreshed through its
 * captured reference.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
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
using Presentation.Client.Infrastructure.Managers.JobPosition;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.JobPosition;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.JobPosition
{
    /// <summary>
    /// Route makes this C# component reachable at /jobPositions without a Razor page directive, and
    /// Authorize marks it as needing an authorized user.
    /// </summary>
    [Authorize]
    [Route("/jobPositions")]
    public class Index : ComponentBase
    {
        [Inject] private IJobPositionManager _jobPositionManager { get; set; }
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
        /// Passed to the list as its Item parameter and left as a new, empty instance here.
        /// </summary>
        private JobPositionResponse item = new();
        private ListComponent<JobPositionResponse> listComponent;
        /// <summary>
        /// Starts as an empty list, so the first render never passes null as Data; GetData replaces
        /// it with each loaded page.
        /// </summary>
        private PaginatedList<JobPositionResponse> data = new();

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the page has
        /// rendered once.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }
        /// <summary>
        /// Carries the id from DeleteItem to ConfirmDelete across the dialog round trip; it stays 0
        /// until a delete button is clicked.
        /// </summary>
        private int selectedId { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals for each call site so the renderer can match frames
        /// between renders; computing them or reusing them for different elements would break
        /// diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header ");
            builder.AddContent(4, CMSLoc["RecordsList"].Value);
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-body");

            builder.OpenComponent<ListComponent<JobPositionResponse>>(7);
            builder.AddAttribute(8, "Item", item);
            builder.AddAttribute(9, "Data", data);
            // The delegate type must match the parameter the list expects, so all five arguments
            // stay in the signature.
            builder.AddAttribute(10, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            builder.AddAttribute(11, "TableHeader", (RenderFragment)RenderTableHeader);
            builder.AddAttribute(12, "RowTemplate", (RenderFragment)RenderRows);
            // The capture runs when the child component is created, before it renders RowTemplate,
            // so RenderRows can read listComponent.
            builder.AddComponentReferenceCapture(13, value => listComponent = (ListComponent<JobPositionResponse>)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<Confirm>(14);
            // Passing this as the receiver makes the page re-render after ConfirmDelete completes.
            builder.AddAttribute(15, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(16, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
            builder.AddAttribute(17, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
            builder.AddComponentReferenceCapture(18, value => deleteConfirmation = (Confirm)value);
            builder.CloseComponent();
        }

        private void RenderTableHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "tr");

            builder.OpenElement(1, "th");
            builder.AddAttribute(2, "class", "sort-th");
            builder.AddContent(3, NameLoc["Id"].Value);
            builder.CloseElement();

            builder.OpenElement(4, "th");
            builder.AddAttribute(5, "class", "sort-th");
            builder.AddContent(6, NameLoc["Title_Fa"].Value);
            builder.CloseElement();

            builder.OpenElement(7, "th");
            builder.AddAttribute(8, "class", "sort-th");
            builder.AddContent(9, NameLoc["Title_En"].Value);
            builder.CloseElement();

            builder.OpenElement(10, "th");
            builder.AddContent(11, CMSLoc["Action"].Value);
            builder.CloseElement();

            builder.CloseElement();
        }

        private void RenderRows(RenderTreeBuilder builder)
        {
            // Before the list has data, no rows are written, leaving an empty table body.
            if (listComponent.Data == null)
            {
                return;
            }

            foreach (var row in listComponent.Data.Items)
            {
                // The click lambda below captures this local, so each delete button acts on its
                // own row's id.
                var rowId = row.Id;

                builder.OpenElement(0, "tr");

                builder.OpenElement(1, "td");
                builder.AddContent(2, rowId);
                builder.CloseElement();

                builder.OpenElement(3, "td");
                builder.AddContent(4, row.Title_Fa);
                builder.CloseElement();

                builder.OpenElement(5, "td");
                builder.AddContent(6, row.Title_En);
                builder.CloseElement();

                builder.OpenElement(7, "td");

                builder.OpenElement(8, "a");
                builder.AddAttribute(9, "class", "btn btn-warning  btn-icon  mb-2");
                // For a row with Id 7 the link becomes "/jobPosition/edit/7".
                builder.AddAttribute(10, "href", "/jobPosition/edit/" + rowId.ToString());
                builder.AddAttribute(11, "title", CMSLoc["Edit"].Value);
                builder.AddMarkupContent(12, "<i class=\"fa fa-pencil\"></i>");
                builder.CloseElement();

                builder.AddMarkupContent(13, "\n");

                builder.OpenElement(14, "a");
                builder.AddAttribute(15, "class", "btn btn-danger  btn-icon  mb-2");
                // The click only opens the confirmation dialog; the actual delete waits for
                // ConfirmDelete.
                builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(rowId)));
                builder.AddAttribute(17, "title", CMSLoc["Delete"].Value);
                builder.AddMarkupContent(18, "<i class=\"fa fa-trash\"></i>");
                builder.CloseElement();

                builder.CloseElement();

                builder.CloseElement();
            }
        }

        /// <summary>
        /// The page number and page size are forwarded, so curPage 2 with pageSize 10 requests the
        /// second block of ten records. On failure, data keeps the previous page and no re-render
        /// is requested.
        /// </summary>
        async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var response = await _jobPositionManager.GetAllAsync(curPage, pageSize);
            if (response.Succeeded)
            {
                data = response.Data;
                // Re-rendering is what pushes the new data into the list's Data parameter.
                StateHasChanged();
            }
        }


        protected void DeleteItem(int Id)
        {
            // Must be stored before Show, because the dialog callback has no other way to know
            // which row was chosen.
            selectedId = Id;
            deleteConfirmation.Show();
        }
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            // A false value, which comes from the dialog's ConfirmationChanged callback, leaves
            // everything unchanged.
            if (deleteConfirmed)
            {
                var response = await _jobPositionManager.DeleteAsync(selectedId);
                // A failed delete ends here without a refresh and without showing any message.
                if (response.Succeeded)
                {
                    // Asks the list to reload its contents so the removed row leaves the table.
                    await listComponent.RefreshData();
                }
            }
        }
    }
}
