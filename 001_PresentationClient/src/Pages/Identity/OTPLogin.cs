/*
 * First step of the phone sign-in flow: it collects a mobile number, normalizes it into one
 * international form and requests a one-time code for it. On success, the returned response, which
 * carries the session the next page needs, is stored in local storage under "otpRequestResponse"
 * before navigating to the confirmation page. On failure, the server's title is shown both in an
 * alert above the form and in a JavaScript popup. The mobile field is prefilled with the +98
 * prefix at start-up, and a JavaScript phone-input helper is applied after the first render.
 */
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Helpers;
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
using Presentation.Client.Shared;
using Shared.Requests.Identity.OTP;
using Shared.Resources;
using Shared.Resources.Exhibition;

namespace Presentation.Client.Pages.Identity
{
    /// <summary>
    /// AllowAnonymous overrides Authorize, so visitors who are not signed in can open this login
    /// form.
    /// </summary>
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(AuthLayout))]
    [Route("/otp/login")]
    public class OTPLogin : ComponentBase
    {
        /// <summary>
        /// Bound from the query string parameter of the same name.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery]
        public string RedirectUrl { get; set; }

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

        public DateTime? TestDateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// Only registerStatus 2 renders the error alert; the form itself is always rendered below
        /// it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (registerStatus == 2)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "alert alert-danger");
                builder.AddContent(2, registerFailedError);
                builder.CloseElement();
            }

            builder.OpenComponent<EditForm>(3);
            builder.AddAttribute(4, "Model", request);
            builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OTPUserLogin));
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<DataAnnotationsValidator>(7);
                formBuilder.CloseComponent();

                formBuilder.OpenElement(8, "div");
                formBuilder.AddAttribute(9, "class", "form-group fv-plugins-icon-container");
                formBuilder.OpenElement(10, "label");
                formBuilder.AddAttribute(11, "class", "font-size-h6 font-weight-bolder text-dark");
                formBuilder.AddMarkupContent(12, "<span class=\"text-danger\">*</span> ");
                formBuilder.AddContent(13, NameLoc["Username"].Value);
                formBuilder.CloseElement();

                formBuilder.OpenComponent<InputText>(14);
                formBuilder.AddAttribute(15, "dir", "ltr");
                formBuilder.AddAttribute(16, "id", "mobile");
                formBuilder.AddAttribute(17, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
                formBuilder.AddAttribute(18, "type", "text");
                formBuilder.AddAttribute(19, "name", "mobile");
                formBuilder.AddAttribute(20, "autocomplete", "off");
                // Manual two-way binding to request.Mobile; ValueExpression lets the field's
                // validation message and the summary attach to this input.
                formBuilder.AddAttribute(21, "Value", request.Mobile);
                formBuilder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { request.Mobile = value; }));
                formBuilder.AddAttribute(23, "ValueExpression", (Expression<Func<string>>)(() => request.Mobile));
                formBuilder.CloseComponent();

                formBuilder.OpenComponent<ValidationMessage<string>>(24);
                formBuilder.AddAttribute(25, "For", (Expression<Func<string>>)(() => request.Mobile));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                formBuilder.OpenElement(26, "div");
                formBuilder.AddAttribute(27, "class", "flex-sb-m w-full p-t-3 p-b-32");
                formBuilder.OpenElement(28, "div");
                formBuilder.AddAttribute(29, "class", "contact100-form-checkbox");
                formBuilder.AddMarkupContent(30, "<input class=\"input-checkbox100\" id=\"ckb1\" type=\"checkbox\" name=\"remember-me\">");
                formBuilder.OpenElement(31, "label");
                formBuilder.AddAttribute(32, "class", "label-checkbox100");
                formBuilder.AddAttribute(33, "for", "ckb1");
                formBuilder.AddContent(34, CMSLoc["RememberMe"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.OpenElement(35, "div");
                formBuilder.OpenElement(36, "a");
                formBuilder.AddAttribute(37, "href", "/forgot-password");
                formBuilder.AddAttribute(38, "class", "link-success");
                formBuilder.AddContent(39, CMSLoc["ForgotPassword"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.OpenElement(40, "div");
                formBuilder.AddAttribute(41, "class", "container-login100-form-btn");
                formBuilder.OpenElement(42, "button");
                formBuilder.AddAttribute(43, "class", "login100-form-btn btn-hero-success " + (requesting ? "btn-pulse" : null));
                formBuilder.AddAttribute(44, "type", "submit");
                formBuilder.AddContent(45, CMSLoc["Login"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.OpenComponent<ValidationSummary>(46);
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(47, "<br>");
            builder.OpenElement(48, "small");
            builder.AddAttribute(49, "class", "form-text text-center");
            builder.AddContent(50, CMSLoc["StillNotRegistered"].Value);
            builder.AddContent(51, "  ");
            builder.OpenElement(52, "a");
            builder.AddAttribute(53, "href", "/register");
            builder.OpenElement(54, "strong");
            builder.AddContent(55, CMSLoc["Register"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The prefix carries a trailing space; OTPUserLogin strips all spaces before sending, so
        /// that space never reaches the server.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            request.Mobile = "+98 ";
        }

        /// <summary>
        /// Form model; Mobile is its only field that this page sets or binds.
        /// </summary>
        private OTPRequest request = new();
        private bool requesting;
        private int registerStatus;
        private string registerFailedError;

        /// <summary>
        /// The phone-input script needs the rendered input element, so it runs only after the first
        /// render; any JavaScript failure is swallowed so the form keeps working as a plain text
        /// field.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                if (firstRender)
                {
                    await JS.InvokeVoidAsync("TelInput");
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Normalization happens before the request so the server receives a single spelling of
        /// each number.
        /// </summary>
        private async Task OTPUserLogin()
        {
            // Persian digits, as typed on a Persian keyboard, are mapped one by one to ASCII
            // digits.
            request.Mobile = request.Mobile.Replace("۰", "0");
            request.Mobile = request.Mobile.Replace("۱", "1");
            request.Mobile = request.Mobile.Replace("۲", "2");
            request.Mobile = request.Mobile.Replace("۳", "3");
            request.Mobile = request.Mobile.Replace("۴", "4");
            request.Mobile = request.Mobile.Replace("۵", "5");
            request.Mobile = request.Mobile.Replace("۶", "6");
            request.Mobile = request.Mobile.Replace("۷", "7");
            request.Mobile = request.Mobile.Replace("۸", "8");
            request.Mobile = request.Mobile.Replace("۹", "9");

            // Spaces are removed before the prefix checks so that those checks see a compact
            // string.
            request.Mobile = request.Mobile.Replace(" ", "");

            // Local form: "09121234567" drops its leading "09" to give "121234567", which becomes
            // "+989121234567".
            if (request.Mobile.StartsWith("09"))
            {
                request.Mobile = request.Mobile.Substring(2);

                request.Mobile = "+989" + request.Mobile;
            }

            // Prefix plus local form, as when the user keeps the prefilled "+98 " and then types a
            // local number: "+98 0912 123 4567" becomes "+9809121234567" after space removal and
            // then "+989121234567". A number already in "+989..." form passes both checks
            // unchanged.
            if (request.Mobile.StartsWith("+9809"))
            {
                request.Mobile = request.Mobile.Replace("+9809", "+989");
            }

            // Drives the pulse class on the submit button while the request is in flight.
            requesting = true;

            var result = await _userManager.OTPRequestAsync(request);

            if (result.Succeeded)
            {
                requesting = false;

                registerStatus = 1;

                // The confirmation page reads its session from this entry during initialization,
                // so the entry must be saved before navigating.
                await _localStorage.SetItemAsync("otpRequestResponse", result.Data);

                _navigationManager.NavigateTo("/otp/confirm-phonenumber/", false, false);
            }
            else
            {
                requesting = false;
                registerStatus = 2;
                registerFailedError = result.Title;
                // Besides the inline alert, the failure is shown in a popup, which receives the
                // CMS "Lan" value together with the title.
                await JS.SwalError(CMSLoc["Lan"], result.Title);
            }
        }
    }
}
