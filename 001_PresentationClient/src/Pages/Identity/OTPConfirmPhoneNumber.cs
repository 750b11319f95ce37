/*
 * Second step of the phone sign-in flow. It reads the session that the login page stored under
 * "otpRequestResponse" in local storage and posts the entered code with that session for
 * verification. On success it logs in with the returned token and navigates to a landing page. A
 * one-second timer counts Secound down from 30 and re-renders, and once the count reaches zero the
 * render tree swaps a disabled countdown button for an active resend button. ResendCode asks for a
 * new code for the same stored session and restarts the countdown at 20, and the timer lives from
 * OnInitializedAsync until Dispose.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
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
using Shared.Responses.Identity;
using Shared.Responses.Identity.OTP;

namespace Presentation.Client.Pages.Identity
{
    /// <summary>
    /// AllowAnonymous takes precedence over Authorize, so the page can be opened before sign-in,
    /// which it must be since completing sign-in is what it does.
    /// </summary>
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(AuthLayout))]
    [Route("/otp/confirm-phonenumber")]
    public class OTPConfirmPhoneNumber : ComponentBase, IDisposable
    {
        [Parameter]
        public string UserId { get; set; }

        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        /// <summary>
        /// Target read from local storage at start-up; when it is set, a successful verification
        /// navigates there instead of making the role-based landing choice.
        /// </summary>
        private string redirectUri { get; set; }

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
        /// Loaded from local storage both at start-up and again on each resend, so a session
        /// rewritten in storage is picked up by the resend call.
        /// </summary>
        public OTPRequestResponse otpRequestResponse { get; set; }

        /// <summary>
        /// Seconds left before a resend is allowed: 30 on first load, 20 after each successful
        /// resend, decremented by the timer and never taken below zero. Rendering only
        /// distinguishes zero from non-zero.
        /// </summary>
        private int Secound = 30;

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor can match each element by its source
        /// position when diffing between renders; computed or reused numbers would break that
        /// matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // requestStatus 1 shows a success alert and 2 shows requestFailedError; any other
            // value, including the initial 0, shows no alert.
            if (requestStatus == 1)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "alert alert-success");
                builder.AddContent(2, ErrorLoc["Account Confirmed."].Value);
                builder.CloseElement();
            }
            if (requestStatus == 2)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "alert alert-danger");
                builder.AddContent(5, requestFailedError);
                builder.CloseElement();
            }

            builder.OpenComponent<EditForm>(6);
            builder.AddAttribute(7, "Model", request);
            builder.AddAttribute(8, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ConfirmUserPhoneNumber));
            builder.AddAttribute(9, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<DataAnnotationsValidator>(10);
                formBuilder.CloseComponent();

                formBuilder.OpenElement(11, "div");
                formBuilder.AddAttribute(12, "class", "form-group fv-plugins-icon-container");
                formBuilder.OpenElement(13, "label");
                formBuilder.AddAttribute(14, "class", "font-size-h6 font-weight-bolder text-dark");
                formBuilder.AddContent(15, NameLoc["ConfirmCode"].Value);
                formBuilder.CloseElement();

                formBuilder.OpenComponent<InputText>(16);
                formBuilder.AddAttribute(17, "id", "confirmCode");
                formBuilder.AddAttribute(18, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
                formBuilder.AddAttribute(19, "type", "number");
                formBuilder.AddAttribute(20, "name", "confirmCode");
                formBuilder.AddAttribute(21, "autocomplete", "off");
                // Value, ValueChanged and ValueExpression together form a two-way binding to
                // request.Code; ValueExpression gives the edit context the field identity that
                // DataAnnotationsValidator and the ValidationMessage below rely on.
                formBuilder.AddAttribute(22, "Value", request.Code);
                formBuilder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { request.Code = value; }));
                formBuilder.AddAttribute(24, "ValueExpression", (Expression<Func<string>>)(() => request.Code));
                formBuilder.CloseComponent();

                formBuilder.OpenComponent<ValidationMessage<string>>(25);
                formBuilder.AddAttribute(26, "For", (Expression<Func<string>>)(() => request.Code));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                formBuilder.OpenElement(27, "div");
                formBuilder.AddAttribute(28, "class", "container-login100-form-btn");
                formBuilder.OpenElement(29, "button");
                // Sending adds the pulse class while a verify or resend call is in flight;
                // otherwise null is concatenated and only the base classes remain.
                formBuilder.AddAttribute(30, "class", "login100-form-btn btn-hero-success " + (Sending ? "btn-pulse" : null));
                formBuilder.AddAttribute(31, "type", "submit");
                formBuilder.AddContent(32, CMSLoc["Send"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(33, "<br>");

            // While the countdown runs, a disabled button shows the remaining seconds; the text is
            // Persian when the CMS "Lan" entry is "fa" and English otherwise.
            if (Secound != 0)
            {
                if (CMSLoc["Lan"] == "fa")
                {
                    builder.OpenElement(34, "div");
                    builder.AddAttribute(35, "class", "container-login100-form-btn");
                    builder.OpenElement(36, "button");
                    builder.AddAttribute(37, "class", "login100-form-btn btn-hero-warning disabled");
                    builder.AddContent(38, "ارسال مجدد کد ثبت نام پس از ");
                    builder.AddContent(39, Secound);
                    builder.AddContent(40, " ثانیه");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(41, "div");
                    builder.AddAttribute(42, "class", "container-login100-form-btn");
                    builder.OpenElement(43, "button");
                    builder.AddAttribute(44, "class", "login100-form-btn btn-hero-warning disabled");
                    builder.AddContent(45, "Re-send the code after ");
                    builder.AddContent(46, Secound);
                    builder.AddContent(47, " seconds");
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }


            // At zero, the countdown button is replaced by an enabled one whose click runs
            // ResendCode.
            if (Secound == 0)
            {
                if (CMSLoc["Lan"] == "fa")
                {
                    builder.OpenElement(48, "div");
                    builder.AddAttribute(49, "class", "container-login100-form-btn");
                    builder.OpenElement(50, "button");
                    builder.AddAttribute(51, "class", "login100-form-btn btn-hero-warning " + (Sending ? "btn-pulse" : null));
                    builder.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendCode));
                    builder.AddContent(53, "ارسال مجدد کد ثبت نام");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(54, "div");
                    builder.AddAttribute(55, "class", "container-login100-form-btn");
                    builder.OpenElement(56, "button");
                    builder.AddAttribute(57, "class", "login100-form-btn btn-hero-warning " + (Sending ? "btn-pulse" : null));
                    builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendCode));
                    builder.AddContent(59, "Re-send registration code");
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
        }

        protected override async Task OnInitializedAsync()
        {
            var user = (await _stateProvider.GetAuthenticationStateAsync()).User;

            redirectUri = await _localStorage.GetItemAsync<string>("redirectUri");
            // Written by the login page after a successful code request; when the entry is absent,
            // the session assigned below stays null.
            otpRequestResponse = await _localStorage.GetItemAsync<OTPRequestResponse>("otpRequestResponse");

            // Opening this page directly, without first passing the login page, sends no session,
            // and the code is refused.
            request.Session = otpRequestResponse?.Session;

            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the re-render goes
            // through InvokeAsync to run on the renderer's context. The timer keeps firing after
            // zero, re-rendering every second with nothing left to count.
            timer = new System.Timers.Timer();
            timer.Elapsed += async (s, e) =>
            {
                if (Secound > 0)
                {
                    Secound--;
                }
                await InvokeAsync(StateHasChanged);
            };
            timer.Interval = 1000;
            timer.Start();
        }

        private OTPVerifyRequest request = new();
        private System.Timers.Timer timer;
        bool Sending;
        int requestStatus;
        string requestFailedError;

        /// <summary>
        /// Runs for a submit that passes data-annotation validation. On success the token in
        /// result.Data signs the user in, then the destination is chosen. A stored redirectUri
        /// comes first; otherwise users not in the "Basic" role go to "/". For Basic users, a 404
        /// from the booth lookup sends those whose stored "user" has any ticket to
        /// "/visitor/panel". Every other outcome goes to "/".
        /// </summary>
        private async Task ConfirmUserPhoneNumber()
        {
            Sending = true;

            var result = await _userManager.OTPVerifyAsync(request);

            if (result.Succeeded)
            {
                await _authenticationManager.LoginByToken(result.Data);

                if (redirectUri != null)
                {
                    _navigationManager.NavigateTo(redirectUri, false, false);
                }
                else if (!(await _stateProvider.GetAuthenticationStateProviderUserAsync()).IsInRole("Basic"))
                {
                    _navigationManager.NavigateTo("/", false, false);
                }
                else
                {
                    var boothResult = await _boothManager.GetBoothAsync();
                    if (!boothResult.Succeeded)
                    {
                        if (boothResult.Status == 404)
                        {
                            var user = await _localStorage.GetItemAsync<UserDto>("user");
                            if (user.Ticket.Any())
                                _navigationManager.NavigateTo("/visitor/panel", false, false);
                            else
                                _navigationManager.NavigateTo("/", false, false);
                        }
                        else
                            _navigationManager.NavigateTo("/", false, false);
                    }
                    else
                        _navigationManager.NavigateTo("/", false, false);
                }
            }
            else
            {
                // The error text here is a fixed localized message rather than the server's title,
                // chosen by the same "Lan" check used during rendering.
                Sending = false;
                requestStatus = 2;

                if (CMSLoc["Lan"] == "fa")
                {
                    requestFailedError = "کد احراز هویت اشتباه است";
                }
                else
                {
                    requestFailedError = "verification code is incorrect!";
                }
            }
        }

        /// <summary>
        /// Re-reads the stored session rather than reusing the copy loaded at start-up, then asks
        /// the server to issue a new code for it.
        /// </summary>
        private async Task ResendCode()
        {
            otpRequestResponse = await _localStorage.GetItemAsync<OTPRequestResponse>("otpRequestResponse");

            var resendRequest = new OTPResendRequest();
            resendRequest.Session = otpRequestResponse?.Session;

            Sending = true;

            var result = await _userManager.OTPResendAsync(resendRequest);

            if (result.Succeeded)
            {
                // Restarting the countdown at 20 hides the resend button again until the timer
                // brings Secound back to zero.
                Secound = 20;
                Sending = false;
                // Explicit re-render on success; the failure branch relies on the automatic
                // re-render that the event callback performs once the handler completes.
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                Sending = false;
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }

        /// <summary>
        /// Blazor calls Dispose when the page leaves the render tree; disposing the timer here
        /// stops the Elapsed callbacks that would otherwise keep re-rendering a removed component.
        /// </summary>
        public void Dispose()
        {
            timer?.Dispose();
        }

    }
}
