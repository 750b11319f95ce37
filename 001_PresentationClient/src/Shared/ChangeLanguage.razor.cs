/*
 * Serves the /changelan routes. On load it stores the language segment and sets the browser
 * culture through blazorCulture.set. It then fully reloads the app at the page named by the
 * remaining one to three segments. That target is rebuilt as a path relative to the base address
 * and passed through InAppTarget before the forced load.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Helpers;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Booth;
namespace Presentation.Client.Shared
{
    /// <summary>
    /// AllowAnonymous takes precedence over Authorize, so these routes open without sign-in.
    /// </summary>
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(EmptyLayout))]
    [Route("/changelan/{lan}/{link}")]
    [Route("/changelan/{lan}/{link}/{link2}")]
    [Route("/changelan/{lan}/{link}/{link2}/{link3}")]
    public class ChangeLanguage : ComponentBase
    {
        /// <summary>
        /// Route values bind to these properties by name regardless of case, so {lan} fills Lan and
        /// {link2} fills Link2; any segment the matched route lacks stays null.
        /// </summary>
        [Parameter] public string Lan { get; set; }
        [Parameter] public string Link { get; set; }
        [Parameter] public string Link2 { get; set; }
        [Parameter] public string Link3 { get; set; }
        protected override async Task OnInitializedAsync()
        {
            // The value is stored as given even when it is neither "fa" nor "en". For example,
            // "de" is saved, selects en-US below, and EmptyLayout later reads it back as a
            // non-blank language.
            await js.SetInLocalStorage("lan", Lan);
            if (Lan=="fa")
            {
            
                await  js.InvokeVoidAsync("blazorCulture.set", "fa-IR");
                
            }else{
            
                await  js.InvokeVoidAsync("blazorCulture.set", "en-US");
              
            }
            
            
            // Only the three-segment route sets Link3, and that route also sets Link2, so checking
            // Link3 first and then Link2 picks the route that matched; /changelan/en/booth/list
            // takes the last branch and yields "booth/list".
            if (Link3 != null)
            {
                _navigationManager.NavigateTo(InAppTarget(Link + "/" + Link2 + "/" + Link3), true);
            }else if (Link2 == null)
            {
                _navigationManager.NavigateTo(InAppTarget(Link), true);
            }else
            {
                _navigationManager.NavigateTo(InAppTarget(Link + "/" + Link2), true);
            }
        }

        // Keeps navigation inside the app: a target that resolves outside the base address goes to the base address.
        private string InAppTarget(string path)
        {
            return Uri.TryCreate(new Uri(_navigationManager.BaseUri), path, out var uri)
                && uri.AbsoluteUri.StartsWith(_navigationManager.BaseUri, StringComparison.OrdinalIgnoreCase)
                ? path : _navigationManager.BaseUri;
        }

        [Inject] private IJSRuntime js { get; set; }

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
    }
}
