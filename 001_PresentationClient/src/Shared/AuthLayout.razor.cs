/*
 * Renders a sign-in style frame around the routed page: a background panel, a back arrow, a logo
 * link, the page Body, and two language buttons. It sits inside EmptyLayout, which reads the
 * stored language and cascades it as "lan". This layout uses that value only to mark the current
 * language's button. A click runs ChangeLanguage, which saves the choice to local storage, calls
 * the browser's blazorCulture.set function, then reloads the page so that EmptyLayout starts again
 * and reads the new value.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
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
    /// Nesting inside EmptyLayout is what supplies the cascaded lan value; without it lan stays
    /// null and neither button is marked as current.
    /// </summary>
    [Authorize]
    [Layout(typeof(EmptyLayout))]
    public class AuthLayout : LayoutComponentBase
    {
        /// <summary>
        /// The markup is built by hand, and each sequence number is tied to its call site so the
        /// renderer can match frames between renders; any inserted call needs a new number of its
        /// own.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "limiter");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "container-login100");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "wrap-login100");
            builder.AddMarkupContent(6, "<div class=\"login100-more\" style=\"background-image: url('/images/ai-nuclear-energy-background-future-innovation-disruptive-technology.webp');\"></div>\r\n\r\n            ");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "login100-form validate-form");
            // The inline onclick runs in the browser itself and calls history.back() without going
            // through Blazor's navigation.
            builder.AddMarkupContent(9, "<i class=\"fa fa-arrow-left btn-back\" onclick=\"history.back()\"></i>\r\n\r\n                ");
            builder.AddMarkupContent(10, "<div class=\"text-center\"><br><br>\r\n                    <a href=\"https://home.example\"><img id=\"logo-panel\" src=\"/images/logoo.svg?ver=4\" width=\"280\"></a>\r\n                    <br></div>\r\n                <br>\r\n\r\n                ");
            builder.AddContent(11, Body);
            builder.AddMarkupContent(12, "\r\n\r\n                ");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "chang_lang d-flex");
            builder.OpenElement(15, "a");
            // Only the current language's button gets the extra classes: with lan "en" the class
            // becomes "btn  btn-light active disabled", while "fa" or null leaves just "btn  ".
            builder.AddAttribute(16, "class", "btn  " + (lan == "en" ? "btn-light active disabled" : ""));
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeLanguage("en")));
            builder.AddContent(18, "English");
            builder.CloseElement();
            builder.AddMarkupContent(19, "\r\n                    ");
            builder.OpenElement(20, "a");
            builder.AddAttribute(21, "class", "btn " + (lan == "fa" ? "btn-light active disabled" : ""));
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeLanguage("fa")));
            builder.AddMarkupContent(23, "فارسی");
            builder.CloseElement();
            // These five calls close, in order, the language bar, the form column, the wrap, the
            // container and the outer limiter div; each anchor was already closed inside its own
            // block.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Filled by name from EmptyLayout's CascadingValue; it can be null, for example on the
        /// first render before the stored language has been read.
        /// </summary>
        [CascadingParameter(Name = "lan")]
        public string lan { get; set; }

        /// <summary>
        /// The parameter lan hides the cascaded property of the same name, so every step below uses
        /// the clicked code.
        /// </summary>
        protected async Task ChangeLanguage(string lan)
        {
            // The code is saved before the reload so that EmptyLayout can read it back afterwards;
            // any code other than "fa" selects en-US below.
            await js.SetInLocalStorage("lan", lan);
            if (lan=="fa")
            {
            
                await  js.InvokeVoidAsync("blazorCulture.set", "fa-IR");
                
            }else{
            
                await  js.InvokeVoidAsync("blazorCulture.set", "en-US");
              
            }
            // forceLoad true makes the browser fully reload the current address and restart the
            // app; a plain in-app route change would keep the language the layouts have already
            // read.
            _navigationManager.NavigateTo(_navigationManager.Uri, true);
        }
        protected override void OnInitialized()
        {
          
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
