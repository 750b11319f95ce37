/*
 * Renders the authorized roles page at "/roles": a card that hosts a generic paged list of roles
 * and a separate delete-confirmation dialog. The list component drives loading by calling GetData
 * with its search, paging and sort state. GetData fetches a page from the role manager, stores it
 * in the data field and re-renders, so the new page reaches the list as its Data parameter.
 * Deleting takes two steps: DeleteItem records the chosen id and opens the dialog, then
 * ConfirmDelete deletes that id and asks the list to reload once the user confirms.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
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
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Identity;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Roles
{
    /// <summary>
    /// Unauthenticated users cannot render this page; the route attribute maps it to "/roles"
    /// because the markup is built by hand.
    /// </summary>
    [Authorize]
    [Route("/roles")]
    public class Index : ComponentBase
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
        /// Assigned by the reference capture in BuildRenderTree; the header and row fragments read
        /// it, so it has to be set before the list renders them.
        /// </summary>
        private ListComponent<RoleResponse> listComponent;

        /// <summary>
        /// A blank instance passed to the list as its Item parameter.
        /// </summary>
        RoleResponse item = new RoleResponse();

        /// <summary>
        /// Starts empty and is swapped for each page GetData loads; every render of this page hands
        /// the current value to the list as Data.
        /// </summary>
        PaginatedList<RoleResponse> data = new PaginatedList<RoleResponse>();

        private Confirm deleteConfirmation { get; set; }

        /// <summary>
        /// Holds the id between the delete click and the dialog's answer; ConfirmDelete reads it,
        /// and each new click overwrites it.
        /// </summary>
        private int roleIdSelected { get; set; }

        /// <summary>
        /// Each literal sequence number marks one fixed position in the tree so diffing can match
        /// frames across renders; numbers must stay unique and must not be reused for a different
        /// element.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header ");
            builder.AddContent(4, CMSLoc["RecordsList"].Value);
            builder.CloseElement();
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-body");

            builder.OpenComponent<ListComponent<RoleResponse>>(8);
            builder.AddAttribute(9, "Item", item);
            builder.AddAttribute(10, "Data", data);
            // The list calls this with search, page, page size, sort direction and sort column in
            // that order, matching GetData's parameter order.
            builder.AddAttribute(11, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            builder.AddAttribute(12, "TableHeader", (RenderFragment)(heading =>
            {
                heading.OpenElement(13, "tr");

                heading.OpenElement(14, "th");
                heading.AddAttribute(15, "class", "sort-th");
                // The column key is the property name from nameof, so renaming RoleResponse.Id
                // changes the sort key the list passes on.
                heading.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => listComponent.SortTable(nameof(RoleResponse.Id))));
                heading.AddContent(17, NameLoc["Id"].Value);
                heading.OpenElement(19, "span");
                // The list supplies the icon class that reflects the current sort state for this
                // column, appended after the base "fa" class.
                heading.AddAttribute(20, "class", "fa " + listComponent.SetSortIcon(nameof(RoleResponse.Id)));
                heading.CloseElement();
                heading.CloseElement();

                heading.OpenElement(22, "th");
                heading.AddAttribute(23, "class", "sort-th");
                heading.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => listComponent.SortTable(nameof(RoleResponse.Name))));
                heading.AddContent(25, NameLoc["Name"].Value);
                heading.OpenElement(27, "span");
                heading.AddAttribute(28, "class", "fa " + listComponent.SetSortIcon(nameof(RoleResponse.Name)));
                heading.CloseElement();
                heading.CloseElement();

                heading.OpenElement(30, "th");
                heading.AddContent(31, CMSLoc["Action"].Value);
                heading.CloseElement();

                heading.CloseElement();
            }));
            builder.AddAttribute(32, "RowTemplate", (RenderFragment)(body =>
            {
                // Reads the list's own Data parameter, not this page's field, and renders no rows
                // while it is null.
                if (listComponent.Data != null)
                {
                    foreach (var role in listComponent.Data.Items)
                    {
                        body.OpenElement(33, "tr");

                        body.OpenElement(34, "td");
                        body.AddContent(35, role.Id);
                        body.CloseElement();

                        body.OpenElement(37, "td");
                        body.AddContent(38, role.Name);
                        body.CloseElement();

                        body.OpenElement(40, "td");

                        body.OpenElement(41, "a");
                        body.AddAttribute(42, "class", "btn btn-warning  btn-icon  mb-2");
                        // Edit is plain navigation to the role's edit route, keyed by its id.
                        body.AddAttribute(43, "href", "/role/edit/" + role.Id.ToString());
                        body.AddAttribute(44, "title", CMSLoc["Edit"].Value);
                        body.AddMarkupContent(45, "<i class=\"fa fa-pencil\"></i>");
                        body.CloseElement();

                        body.OpenElement(47, "a");
                        body.AddAttribute(48, "class", "btn btn-danger  btn-icon  mb-2");
                        // The lambda captures the foreach variable, which is fresh on each
                        // iteration, so every button passes its own row's id.
                        body.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(role.Id)));
                        body.AddAttribute(50, "title", CMSLoc["Delete"].Value);
                        body.AddMarkupContent(51, "<i class=\"fa fa-trash\"></i>");
                        body.CloseElement();

                        body.CloseElement();

                        body.CloseElement();
                    }
                }
            }));
            builder.AddComponentReferenceCapture(52, value => listComponent = (ListComponent<RoleResponse>)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            // The dialog sits outside the card and stays hidden until DeleteItem calls Show.
            builder.OpenComponent<Confirm>(54);
            // The dialog reports the user's choice as a bool to ConfirmDelete.
            builder.AddAttribute(55, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(56, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
            builder.AddAttribute(57, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
            builder.AddComponentReferenceCapture(58, value => deleteConfirmation = (Confirm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// On a failed result nothing changes and no error is shown; the previous page stays
        /// displayed.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _roleManager.GetAllAsync(search, curPage, pageSize, sortDir, sortColumnName);
            if (result.Succeeded)
            {
                data = result.Data;

                // Needed because the call comes from the child's callback; without it this page
                // would not re-render and the list would not get the new data.
                StateHasChanged();
            }

        }

        /// <summary>
        /// Deletion does not start here; this only stores the id and asks the user first.
        /// </summary>
        protected void DeleteItem(int id)
        {
            roleIdSelected = id;
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            // A cancelled dialog returns false and nothing happens.
            if (deleteConfirmed)
            {
                var result = await _roleManager.DeleteAsync(roleIdSelected);
                if (result.Succeeded)
                {
                    // Only a successful delete reloads the list; on failure the deleted-looking
                    // row stays and no message appears.
                    await listComponent.RefreshData();
                }
            }
        }
    }
}
