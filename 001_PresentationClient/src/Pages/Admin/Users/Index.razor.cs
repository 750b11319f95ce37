/*
 * Shows an admin page that lists users in a paged table through ListComponent, with links per row
 * to the role page and the free ticket page, a delete button gated by a permission claim, and a
 * button that downloads the user list as a CSV file. ListComponent drives loading by calling
 * GetData with search, paging and sort values, and GetData stores the returned page in data and
 * re-renders. Deleting takes two steps: DeleteItem remembers the id and opens the Confirm dialog,
 * and ConfirmDelete, called with the dialog's answer, deletes and refreshes the list. Both steps
 * use component references that are captured during rendering, and the permissions that control
 * the delete button are read from the signed-in user at initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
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
using Presentation.Client.Extensions;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Constants.Role;
using Shared.Requests.Identity;
using Shared.Responses.Identity;
using Shared.Wrapper;
using Shared.Resources;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Routes;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using static Presentation.Client.Extensions.ClaimsPrincipalExtensions;
using Shared.Resources.Exhibition;

namespace Presentation.Client.Pages.Admin.Users
{
    /// <summary>
    /// The attribute only requires a signed-in user; which actions a user may take in the rows is
    /// decided by the permission claims read at initialization.
    /// </summary>
    [Authorize]
    [Route("/users")]
    public class Index : ComponentBase
    {
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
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
        /// item and data are handed to ListComponent as its Item and Data parameters; GetData
        /// replaces data with each page that loads successfully.
        /// </summary>
        UserResponse item = new UserResponse();
        PaginatedList<UserResponse> data = new PaginatedList<UserResponse>();
        /// <summary>
        /// Filled by the reference capture when the Confirm dialog renders, so DeleteItem relies on
        /// at least one render having happened.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }
        /// <summary>
        /// Carries the chosen user id from DeleteItem to ConfirmDelete; if another delete is
        /// clicked before the dialog answers, the later id replaces the earlier one.
        /// </summary>
        int userIdSelected { get; set; }

        /// <summary>
        /// Filled by the reference capture on ListComponent; the row template and ConfirmDelete
        /// both go through it.
        /// </summary>
        private ListComponent<UserResponse> listComponent;
        private ClaimsPrincipal User { get; set; }
        /// <summary>
        /// Starts as an empty array rather than null so the permission check in the row template
        /// works on renders before initialization finishes.
        /// </summary>
        private string[] permissions = Array.Empty<string>();

        /// <summary>
        /// Sequence numbers are fixed per source position so Blazor's diffing can match elements
        /// between renders; edits should keep each call's number constant and unique within the
        /// method.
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
            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "class", "btn btn-warning");
            builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExportExcel));
            builder.AddContent(11, "خروجی اکسل");
            builder.CloseElement();
            builder.AddMarkupContent(12, "<br><br>");
            builder.OpenComponent<ListComponent<UserResponse>>(13);
            builder.AddAttribute(14, "Item", item);
            builder.AddAttribute(15, "Data", data);
            // The delegate's parameters are search text, current page, page size, sort direction
            // and sort column name, in the same order GetData declares them.
            builder.AddAttribute(16, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            builder.AddAttribute(17, "TableHeader", (RenderFragment)(header =>
            {
                header.OpenElement(18, "tr");
                header.OpenElement(19, "th");
                header.AddAttribute(20, "class", "sort-th");
                header.AddContent(21, NameLoc["Id"].Value);
                header.CloseElement();
                header.OpenElement(23, "th");
                header.AddAttribute(24, "class", "sort-th");
                header.AddContent(25, NameLoc["Fullname_Fa"].Value);
                header.CloseElement();
                header.OpenElement(27, "th");
                header.AddAttribute(28, "class", "sort-th");
                header.AddContent(29, NameLoc["Fullname_En"].Value);
                header.CloseElement();
                header.OpenElement(31, "th");
                header.AddAttribute(32, "class", "sort-th");
                header.AddContent(33, NameLoc["Username"].Value);
                header.CloseElement();
                header.OpenElement(35, "th");
                header.AddContent(36, CMSLoc["Action"].Value);
                header.CloseElement();
                header.CloseElement();
            }));
            // Rows come from the list component's own Data rather than this page's data field, and
            // nothing is rendered while that value is null.
            builder.AddAttribute(37, "RowTemplate", (RenderFragment)(rows =>
            {
                if (listComponent.Data != null)
                {
                    foreach (var user in listComponent.Data.Items)
                    {
                        rows.OpenElement(38, "tr");
                        rows.OpenElement(39, "td");
                        rows.AddContent(40, user.Id);
                        rows.CloseElement();
                        rows.OpenElement(42, "td");
                        rows.AddContent(43, user.FullName_Fa);
                        rows.CloseElement();
                        rows.OpenElement(45, "td");
                        rows.AddContent(46, user.FullName_En);
                        rows.CloseElement();
                        rows.OpenElement(48, "td");
                        rows.AddContent(49, user.UserName);
                        rows.CloseElement();
                        rows.OpenElement(51, "td");
                        rows.OpenElement(52, "a");
                        rows.AddAttribute(53, "class", "btn btn-info  btn-icon  mb-2");
                        // Links to the role management page, whose route takes the user id as an
                        // integer segment.
                        rows.AddAttribute(54, "href", "/user/roles/" + user.Id.ToString());
                        rows.AddAttribute(55, "title", "نقش ها");
                        rows.AddAttribute(56, "style", "margin-left: 15px;");
                        rows.AddMarkupContent(57, "<i class=\"fa fa-user\"></i>");
                        rows.CloseElement();
                        // The delete button only appears when the user's permission claims contain
                        // the exact string "DeleteUserAccess". Permissions are filled in
                        // OnInitializedAsync; until that step has run the array is empty and the button stays hidden.
                        if (permissions.Where(r => r == "DeleteUserAccess").FirstOrDefault() != null)
                        {
                            rows.OpenElement(58, "a");
                            rows.AddAttribute(59, "class", "btn btn-danger  btn-icon  mb-2");
                            // Each foreach iteration has its own user variable, so each button's
                            // lambda deletes the user of its own row.
                            rows.AddAttribute(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(user.Id)));
                            rows.AddAttribute(61, "title", CMSLoc["Delete"].Value);
                            rows.AddMarkupContent(62, "<i class=\"fa fa-trash\"></i>");
                            rows.CloseElement();
                        }
                        rows.OpenElement(63, "a");
                        rows.AddAttribute(64, "class", "btn btn-success  btn-icon  mb-2");
                        // Links to the page for adding free tickets for this user, keyed by the
                        // same id.
                        rows.AddAttribute(65, "href", "/user/addtickets/" + user.Id.ToString());
                        rows.AddAttribute(66, "title", "خرید بلیت رایگان برای این کاربر");
                        rows.AddMarkupContent(67, "<i class=\"fa fa-ticket\"></i>");
                        rows.CloseElement();
                        rows.CloseElement();
                        rows.CloseElement();
                    }
                }
            }));
            // Stores the rendered ListComponent so rows can read its data and ConfirmDelete can
            // ask it to reload.
            builder.AddComponentReferenceCapture(68, component => listComponent = (ListComponent<UserResponse>)component);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenComponent<Confirm>(70);
            // The dialog reports its answer as a bool; ConfirmDelete acts only on true.
            builder.AddAttribute(71, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(72, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
            builder.AddAttribute(73, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
            builder.AddComponentReferenceCapture(74, component => deleteConfirmation = (Confirm)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Reads the current user from the state provider and extracts its permission strings,
        /// which the row template checks for the delete button.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            User = await _stateProvider.GetAuthenticationStateProviderUserAsync();
            permissions = ClaimsPrincipalExtensions.GetPermissions(User);
        }

        /// <summary>
        /// GetData is passed to ListComponent as a plain delegate rather than an EventCallback, so
        /// calling it does not re-render this page by itself; StateHasChanged pushes the new data
        /// into ListComponent. On failure the previous page stays displayed.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _userManager.GetAllAsync(search, curPage, pageSize, sortDir, sortColumnName);
            if (result.Succeeded)
            {
                data = result.Data;
                StateHasChanged();
            }
        }
        
        protected async Task ExportExcel()
        {
            // GetByteArrayAsync throws on a non-success status, so a failed export ends the
            // handler before the JavaScript download helper runs; on success the bytes go to
            // DownloadFromByteArray with a file name and the text/csv type.
            var excelStream = await HttpClient.GetByteArrayAsync(Presentation.Client.Infrastructure.Routes.Url.CoreApi + "/v1/fa/Admin/Export/User/List");
            await JS.InvokeVoidAsync("DownloadFromByteArray", excelStream, "Users.csv", "text/csv");
        }

        protected void DeleteItem(int userId)
        {
            // The id is stored before the dialog opens because the dialog's callback only receives
            // the yes/no answer.
            userIdSelected = userId;
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            // The pattern matches only true, so a false answer from the dialog leaves both the
            // user and the list unchanged.
            if (deleteConfirmed is true)
            {
                var response = await _userManager.DeleteAsync(userIdSelected);
                if (response.Succeeded)
                {
                    // The list reloads only after a successful delete; a failed delete leaves the
                    // table as it was, with no message.
                    await listComponent.RefreshData();
                }
            }
        }
    }
}
