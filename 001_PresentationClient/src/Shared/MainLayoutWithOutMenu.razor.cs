/*
 * Renders the same authorized profile shell as MainLayout, but without a sidebar: the page holds
 * only a main block with the top-row profile controls and the content area for the routed Body.
 * OnInitializedAsync registers the interceptor event and picks the Persian or English full name
 * from the current user. BuildRenderTree then writes that name and uses collapseProfileMenu to
 * decide whether the dropdown carries the show class. ProfileClick flips that flag from the
 * picture, the name and either menu link.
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
    /// Access requires authorization, and this layout is itself wrapped by EmptyLayout, so its
    /// output becomes that layout's Body.
    /// </summary>
    [Authorize]
    [Layout(typeof(EmptyLayout))]
    public class MainLayoutWithOutMenu : LayoutComponentBase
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
        /// Empty until initialization finds an authenticated user, which avoids rendering null
        /// before or without sign-in.
        /// </summary>
        private string FullName = "";


        /// <summary>
        /// Hidden by default; each ProfileClick inverts it, so one click opens the menu and the
        /// next closes it.
        /// </summary>
        private bool collapseProfileMenu;
        private void ProfileClick()
        {
            collapseProfileMenu = !collapseProfileMenu;
        }
        private ClaimsPrincipal User { get; set; }
        protected override async Task OnInitializedAsync()
        {
            // Registered first, before the awaited user lookup, so a failure there does not skip
            // it.
            _interceptor.RegisterEvent();

            User = await _stateProvider.GetAuthenticationStateProviderUserAsync();

            if (User.Identity.IsAuthenticated)
            {
                // Compares the localized "Lan" value to "fa": a match uses GetFaFullName, and
                // everything else, including a missing resource entry, falls back to
                // GetEnFullName.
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
            // The receiver argument makes ComponentBase re-render after the click handler, which
            // is what applies the new menu class.
            var onProfileClick = EventCallback.Factory.Create<MouseEventArgs>(this, ProfileClick);

            // Sequence numbers here run from 0 with no sidebar slots; they are literal so the
            // renderer can diff frames consistently across renders.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "main");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "top-row px-4");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "profile-links");

            builder.OpenElement(8, "div");
            // Both the picture and the name share one callback, so a click on either toggles the
            // same menu.
            builder.AddAttribute(9, "onclick", onProfileClick);
            builder.AddAttribute(10, "class", "profile-image");
            builder.AddAttribute(11, "style", "background-image:url('/images/default-bio-photo.svg');");
            builder.CloseElement();
            builder.AddMarkupContent(12, "\r\n\t\t\t\t");

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "onclick", onProfileClick);
            builder.AddAttribute(15, "class", "profile-info");
            // Rendered fresh each time, so a name assigned after the first render shows on the
            // next render.
            builder.AddContent(16, FullName);
            builder.CloseElement();
            builder.AddMarkupContent(17, "\r\n\t\t\t\t");

            builder.OpenElement(18, "div");
            // Example: with the flag false the class is "profile-menu " because null concatenates
            // as empty; with it true the class is "profile-menu show".
            builder.AddAttribute(19, "class", "profile-menu " + (collapseProfileMenu ? "show" : null));

            builder.OpenComponent<NavLink>(20);
            // Clicking a link also toggles, and the links are only shown while the menu is open,
            // so following one closes the menu.
            builder.AddAttribute(21, "onclick", onProfileClick);
            builder.AddAttribute(22, "href", "/forgot-password");
            // This fragment is built by its own builder, so 24 and 25 only have to be unique
            // inside the lambda.
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(24, "<span class=\"oi oi-key\"></span> ");
                content.AddContent(25, MenuLoc["Change password"].Value);
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(26, "\r\n\t\t\t\t\t");

            builder.OpenComponent<NavLink>(27);
            builder.AddAttribute(28, "onclick", onProfileClick);
            builder.AddAttribute(29, "href", "logout");
            builder.AddAttribute(30, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(31, "<span class=\"oi oi-account-logout\"></span> ");
                // Looked up at render time from CMSLoc, so the label follows the current culture's
                // resources.
                content.AddContent(32, CMSLoc["LogOut"].Value);
            }));
            builder.CloseComponent();

            // Closes the profile menu, profile links and top row; these counts must mirror the
            // opens above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(33, "\r\n\t\t");

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "content px-4");
            // Body holds the routed page's markup supplied to the layout.
            builder.AddContent(36, Body);
            builder.CloseElement();

            // Closes the main block and then the outer page block, ending the tree.
            builder.CloseElement();
            builder.CloseElement();
        }

    }
}
