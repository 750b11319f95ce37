/*
 * Lets an admin view and change the roles of one user, whose id comes from the route. At
 * initialization it copies the user's current roles into request.UserRoles and loads up to 100
 * roles from the first page of the role list. Rendering splits the roles into two columns: roles
 * the user lacks, each with an add button, and the user's roles, each with a remove button.
 * AddPermission and RemovePermission send one server call per click and edit request.UserRoles
 * directly, so roles move between the columns without a reload. request.UserRoles is the shared
 * state that both columns and both handlers read.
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
    /// The int constraint means a non-numeric id segment does not match this page.
    /// </summary>
    [Route("/user/roles/{userId:int}")]
    [Authorize]
    public class Roles : ComponentBase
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
        /// Bound from the userId route segment; every load and update on this page targets this id.
        /// </summary>
        [Parameter] public int UserId { get; set; }

        /// <summary>
        /// Only its UserRoles list is used here, as the page's working record of which roles the
        /// user has.
        /// </summary>
        UpdateUserRolesRequest request = new UpdateUserRolesRequest();
        PaginatedList<RoleResponse> roles = new PaginatedList<RoleResponse>();

        public int countLoop { get; set; }
        private bool requesting;
        private int requestStatus;
        private string requestFailedError;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // An error alert is shown only when requestStatus equals 2, and requestFailedError is
            // used as the key into the error resources.
            if (requestStatus == 2)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "alert alert-danger");
                builder.AddContent(2, ErrorLoc[requestFailedError].Value);
                builder.CloseElement();
            }
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card card-xl-stretch mb-xl-8");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-header ");
            builder.AddContent(7, CMSLoc["Manege user roles"].Value);
            builder.CloseElement();
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "card-body");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-md-6");
            builder.AddMarkupContent(15, "<h5>سایر نقش ها</h5>\r\n\t\t\t\t<hr>");
            // Guards against an empty or failed role load, in which case the left column shows
            // only its heading.
            if (roles != null && roles.Items != null && roles.Items.Any())
            {
                // A role is offered only if no assigned role has the same Id; for example, with
                // roles 1, 2 and 3 loaded and role 2 assigned, the column shows 1 and 3. ToList
                // takes a copy before the loop runs.
                foreach (var role in roles.Items.Where(r => !request.UserRoles.Any(a => a.Id == r.Id)).ToList())
                {
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "card");
                    builder.OpenElement(18, "div");
                    builder.AddAttribute(19, "class", "row");
                    builder.OpenElement(20, "div");
                    builder.AddAttribute(21, "class", "col-md-8");
                    builder.AddAttribute(22, "style", "font-size:10pt");
                    builder.AddContent(23, role.Name);
                    builder.CloseElement();
                    builder.OpenElement(25, "div");
                    builder.AddAttribute(26, "class", "col-auto");
                    builder.OpenElement(27, "button");
                    builder.AddAttribute(28, "class", "btn btn-success");
                    builder.AddAttribute(29, "type", "button");
                    // Each iteration captures its own role variable, so each button adds the role
                    // shown on its card.
                    builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddPermission(role.Id)));
                    builder.AddContent(31, "اضافه شود");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(32, "<br>");
                }
            }
            builder.CloseElement();
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "col-md-6");
            builder.AddMarkupContent(36, "<h5>نقش های کاربر</h5>\r\n\t\t\t\t<hr>");
            // Lists every role in request.UserRoles, including ones that are not in the loaded
            // role list.
            foreach (var userRole in request.UserRoles)
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "card");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "row");
                builder.OpenElement(41, "div");
                builder.AddAttribute(42, "class", "col-md-8");
                builder.AddAttribute(43, "style", "font-size:10pt");
                // The display name is looked up in the loaded role list. If a user role is missing
                // from that list, for example beyond the first 100 roles, the name stored on the
                // user role is shown instead.
                builder.AddContent(44, roles?.Items?.Where(r => r.Id == userRole.Id).FirstOrDefault()?.Name ?? userRole.Name);
                builder.AddContent(45, " (");
                // The role model itself is passed as content, so the text shown in brackets is its
                // string conversion.
                builder.AddContent(46, userRole);
                builder.AddContent(47, ")");
                builder.CloseElement();
                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "class", "col-auto");
                builder.OpenElement(51, "button");
                builder.AddAttribute(52, "class", "btn btn-danger");
                builder.AddAttribute(53, "type", "button");
                // Each button removes the role of its own card through the captured userRole.
                builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemovePermission(userRole.Id)));
                builder.AddContent(55, "حذف");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(56, "<br>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // If loading the user fails, the assigned list stays empty and every loaded role
            // appears in the available column.
            var userResult = await _userManager.GetUserByIdAsync(UserId);

            if (userResult.Succeeded)
            {
                foreach (var item in userResult.Data.Roles)
                {
                    request.UserRoles.Add(new UserRoleModel()
                    {
                        Id = item.Id,
                        Name = item.Name
                    });
                }
            }
            // Requests page 1 with a page size of 100 and no search or sort, so roles beyond the
            // first 100 are never offered for adding.
            var rolesResult = await _roleManager.GetAllAsync(null, 1, 100, null, null);
            if (rolesResult.Succeeded)
            {
                roles = rolesResult.Data;
            }

        }

        /// <summary>
        /// Looks up the role in the loaded list to copy its name, calls the server to assign it,
        /// then appends it locally; StateHasChanged moves the role from the left column to the
        /// right.
        /// </summary>
        private async Task AddPermission(int roleId)
        {
            var role = roles.Items.Where(r => r.Id == roleId).FirstOrDefault();
            await _userManager.AddRoleByIdAsync(UserId, roleId);
            request.UserRoles.Add(new UserRoleModel()
            {
                Id = role.Id,
                Name = role.Name
            });
            StateHasChanged();

        }

        private async Task RemovePermission(int roleId)
        {
            // The local entry is removed before the server call, so the role moves back to the
            // available column once this render happens; the match is on Id only.
            request.UserRoles.Remove(request.UserRoles.Where(r => r.Id == roleId).FirstOrDefault());
            await _userManager.DeleteRoleUserByIdAsync(UserId, roleId);
            StateHasChanged();

        }
    }
}
