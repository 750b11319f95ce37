/*
 * Renders the signed-in app shell inside EmptyLayout: a sidebar holding NavMenu, a top row with a
 * profile picture, the user's full name and a dropdown of change-password and logout links, and a
 * content area that hosts the routed page's Body. OnInitializedAsync registers the HTTP
 * interceptor's event, reads the current user from BlazorHeroStateProvider and fills FullName in
 * Persian or English form depending on the CMS resource's "Lan" value. BuildRenderTree writes that
 * name on every render. The only UI state is collapseProfileMenu: ProfileClick flips it from any
 * profile element, and the next render reads it to show or hide the dropdown.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Extensions;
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
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using System.Security.Claims;

namespace Presentation.Client.Shared
{
    /// <summary>
    /// Only authorized users reach pages that use this layout; the Layout attribute nests this
    /// layout inside EmptyLayout, so everything built below becomes EmptyLayout's Body.
    /// </summary>
    [Authorize]
    [Layout(typeof(EmptyLayout))]
    public class MainLayout : LayoutComponentBase
    {
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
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
        /// Starts empty so that a render before OnInitializedAsync finishes its await shows no name
        /// rather than null; it stays empty for an unauthenticated user.
        /// </summary>
        private string FullName = "";


        /// <summary>
        /// False by default, so the dropdown starts hidden; true adds the "show" class to the
        /// profile menu.
        /// </summary>
        private bool collapseProfileMenu;
        private void ProfileClick()
        {
            // A toggle, not a set, so a second click on the image or name closes the menu again.
            collapseProfileMenu = !collapseProfileMenu;
        }
        private ClaimsPrincipal User { get; set; }
        protected override async Task OnInitializedAsync()
        {
            // Runs before the await, so the interceptor event is registered even if reading the
            // user later throws.
            _interceptor.RegisterEvent();

            User = await _stateProvider.GetAuthenticationStateProviderUserAsync();

            if (User.Identity.IsAuthenticated)
            {
                // Exactly "fa" selects GetFaFullName; any other value selects GetEnFullName,
                // including the key text "Lan" that a localizer returns when the entry is missing.
                if (CMSLoc["Lan"] == "fa")
                {
                    FullName = User.GetFaFullName();
                }
                else
                {
                    FullName = User.GetEnFullName();
                }
            }

        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Created on every render with this component as receiver, so after ProfileClick runs
            // ComponentBase re-renders and the toggled class takes effect.
            var onProfileClick = EventCallback.Factory.Create<MouseEventArgs>(this, ProfileClick);

            // The renderer uses these literal sequence numbers to match frames between renders, so
            // each must stay unique within this builder and must not depend on runtime values.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "sidebar");
            builder.OpenComponent<NavMenu>(4);
            builder.CloseComponent();
            builder.CloseElement();
            // Literal whitespace between the sidebar and main blocks keeps the same spacing the
            // markup template would produce.
            builder.AddMarkupContent(5, "\r\n\t");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "main");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "top-row px-4");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "profile-links");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "onclick", onProfileClick);
            builder.AddAttribute(14, "class", "profile-image");
            builder.AddAttribute(15, "style", "background-image:url('/images/default-bio-photo.svg');");
            builder.CloseElement();
            builder.AddMarkupContent(16, "\r\n\t\t\t\t");

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "onclick", onProfileClick);
            builder.AddAttribute(19, "class", "profile-info");
            // Written on every render, so a FullName set after the first render appears once
            // initialization completes.
            builder.AddContent(20, FullName);
            builder.CloseElement();
            builder.AddMarkupContent(21, "\r\n\t\t\t\t");

            builder.OpenElement(22, "div");
            // With collapseProfileMenu false, null concatenates as empty and gives "profile-menu
            // "; with true it gives "profile-menu show".
            builder.AddAttribute(23, "class", "profile-menu " + (collapseProfileMenu ? "show" : null));

            builder.OpenComponent<NavLink>(24);
            builder.AddAttribute(25, "onclick", onProfileClick);
            builder.AddAttribute(26, "href", "/forgot-password");
            // The fragment gets its own builder when NavLink renders it, so its numbers only need
            // to be distinct inside the lambda, and MenuLoc is read at that render.
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(28, "<span class=\"oi oi-key\"></span> ");
                content.AddContent(29, MenuLoc["Change password"].Value);
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(30, "\r\n\t\t\t\t\t");

            builder.OpenComponent<NavLink>(31);
            builder.AddAttribute(32, "onclick", onProfileClick);
            // Unlike the root-absolute "/forgot-password", this relative href resolves against the
            // page's base URI.
            builder.AddAttribute(33, "href", "logout");
            builder.AddAttribute(34, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(35, "<span class=\"oi oi-account-logout\"></span> ");
                content.AddContent(36, CMSLoc["LogOut"].Value);
            }));
            builder.CloseComponent();

            // Closes the profile menu, profile links and top row in that order; each Close must
            // pair with an earlier Open or the tree is malformed.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(37, "\r\n\r\n\t\t");

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "content px-4");
            // Body is the routed page's content that LayoutComponentBase receives from the router.
            builder.AddContent(40, Body);
            builder.CloseElement();

            // Closes the main block and then the outer page block.
            builder.CloseElement();
            builder.CloseElement();
        }

    }
}
