/*
 * Shows a page that sends the user back to the app through a link, using an address saved earlier
 * in browser local storage under "appRedirectUrl". OnInitializedAsync reads that key and stores it
 * in redirectUrl, and BuildRenderTree puts it in the href of a styled anchor under fixed Persian
 * text. ComponentBase renders once when the storage read first awaits, with the address still
 * null, and again after the read completes, so the link only becomes usable on the second render.
 * The page is reachable without signing in, because AllowAnonymous takes precedence over
 * Authorize.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Presentation.Client.Helpers;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Routes;
using Presentation.Client.Shared;
using Shared.Requests.Exhibition.BootcampRegistration;
using Shared.Resources;
using Shared.Responses.Exhibition.Form;
using Shared.Wrapper;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Shared.Resources.Exhibition;

using Microsoft.JSInterop;

namespace Presentation.Client.Pages.App
{
    /// <summary>
    /// Authorize and AllowAnonymous are both present, and AllowAnonymous wins, so route-level
    /// authorization lets anonymous users in.
    /// </summary>
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(AuthLayout))]
    [Route("/app/redirect")]
    public class Redirect : ComponentBase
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

        [Inject] IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }

        [Inject] IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] IStringLocalizer<DisplayNameResource> NameLoc { get; set; }

        [Inject] IStringLocalizer<CMSResource> CMSLoc { get; set; } = null!;

        [Inject] IJSRuntime JS { get; set; }
        /// <summary>
        /// Set only by OnInitializedAsync from local storage, not by a route or parent, since it
        /// has no Parameter attribute; it stays null when the key is missing.
        /// </summary>
        public string redirectUrl { get; set; }

        /// <summary>
        /// The sequence numbers are fixed constants so Blazor's diffing can match frames between
        /// renders; the paragraph and link labels are raw markup strings.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<p class=\"text-justify\" style=\"line-height:28px;\"> برای بازگشت به اپلیکیشن بر روی لینک زیر کلیک نمایید </p>\r\n\r\n<br>\r\n\r\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-login100-form-btn");
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "class", "login100-form-btn btn-hero-success");
            // While the value is null, Blazor leaves out the href attribute entirely, so the
            // anchor shows but goes nowhere until the stored address arrives.
            builder.AddAttribute(5, "href", redirectUrl);
            builder.AddMarkupContent(6, "\r\n\t\tبازگشت به اپلیکیشن\r\n\t");
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Returns null for a missing key; nothing here validates or removes the stored value,
            // so it stays for later visits.
            string res = await _localStorage.GetItemAsync<string>("appRedirectUrl");

            redirectUrl = res;
        }
    }
}
