/*
 * Outer layout that sets the text direction and shares the language with nested layouts. On
 * initialization it reads "lan" from local storage and falls back to "fa" when nothing usable is
 * stored. The render then adds a body-wide RTL style for "fa", sets the wrapper's dir, and shows
 * the framework error panel with localized text. Last, it cascades the value under the name "lan"
 * around Body, where AuthLayout receives it.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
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
    [Authorize]
    public class EmptyLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The style targets body, so it flips the whole page, including content outside this
            // wrapper; it is emitted only for "fa".
            if (lan == "fa")
            {
                builder.AddMarkupContent(0, "<style>\r\n\t\tbody {\r\n\t\t\tdirection: rtl;\r\n\t\t}\r\n\t</style>");
            }
            builder.OpenElement(1, "div");
            // Only "fa" gives rtl; "en", any other stored code, and null during the first render
            // all give ltr.
            builder.AddAttribute(2, "dir", lan == "fa" ? "rtl" : "ltr");
            builder.OpenElement(3, "div");
            // blazor-error-ui is the element the Blazor framework reveals on an unhandled error,
            // and the framework's script finds its reload and dismiss links by these class names.
            builder.AddAttribute(4, "id", "blazor-error-ui");
            builder.AddContent(5, CMSLoc["An unhandled error has occurred."]);
            builder.AddMarkupContent(6, "\r\n        ");
            builder.OpenElement(7, "a");
            builder.AddAttribute(8, "href");
            builder.AddAttribute(9, "class", "reload");
            builder.AddContent(10, CMSLoc["Reload"]);
            builder.CloseElement();
            builder.AddMarkupContent(11, "\r\n        ");
            builder.AddMarkupContent(12, "<a class=\"dismiss\">🗙</a>");
            builder.CloseElement();
            builder.AddMarkupContent(13, "\r\n\t");
            // Consumers must request the exact name "lan", as AuthLayout does; a cascading
            // parameter without that name does not receive this string.
            builder.OpenComponent<CascadingValue<string>>(14);
            builder.AddAttribute(15, "Name", "lan");
            builder.AddAttribute(16, "Value", lan);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(18, Body)));
            builder.CloseComponent();
            builder.CloseElement();
        }

    	private string lan { get; set; }
        /// <summary>
        /// Because the storage read is awaited, Blazor renders once before it finishes, with lan
        /// still null, and renders again once the loaded value is set.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        	string language = await JS.GetFromLocalStorage("lan");

            lan = language;
            
            // A first visit with nothing stored, or a stored blank value, gives "fa", so the page
            // starts right-to-left.
            if (string.IsNullOrWhiteSpace(lan))
            {
                lan = "fa";

            }
        }
        [Inject] private NavigationManager NavigationManager { get; set; }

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
