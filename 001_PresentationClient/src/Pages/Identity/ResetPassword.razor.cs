/*
 * Renders a password-reset form and sends the new password to the user service. The component
 * draws an optional error alert and an EditForm bound to a single ResetPasswordRequest. When the
 * form passes validation, SubmitForm copies a session value and a token from browser local storage
 * into that request, then calls IUserManager.ResetPasswordAsync. On success it navigates to the
 * login page. On failure it sets the fields that make the next render show a localized error.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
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
using Shared.Requests.Identity;
using Shared.Resources;
using Shared.Wrapper;
using Blazored.LocalStorage;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Shared.Resources.Exhibition;
using Shared.Responses.Identity.ResetPassword;

namespace Presentation.Client.Pages.Identity
{
    /// <summary>
    /// In ASP.NET Core authorization, AllowAnonymous overrides Authorize, so users who are not
    /// signed in can still reach this route.
    /// </summary>
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(Shared.AuthLayout))]
    [Route("/reset-password/")]
    public class ResetPassword : ComponentBase
    {
        [Inject]
        private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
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
        /// This is the form's single model instance. The inputs write Password and ConfirmPassword
        /// into it, and SubmitForm fills Session and Token just before sending, so the same object
        /// carries both user input and stored values.
        /// </summary>
        private ResetPasswordRequest request = new ResetPasswordRequest();
        /// <summary>
        /// While true, the submit button gets the extra btn-pulse class. It is cleared only on
        /// failure.
        /// </summary>
        private bool Sending;
        /// <summary>
        /// Only 0 (the default) and 2 occur here. A value of 2 marks a failed request and makes
        /// BuildRenderTree show the alert.
        /// </summary>
        private int requestStatus;
        /// <summary>
        /// This holds the failed result's Title and is used as a key into ErrorLoc rather than
        /// shown directly.
        /// </summary>
        string requestFailedError;
        private string Token { get; set; }
        [Parameter] public string Mobile { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (requestStatus == 2)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "alert alert-danger");
                // IStringLocalizer returns the key itself when no resource matches, so an unknown
                // Title still shows as its raw text.
                builder.AddContent(2, ErrorLoc[requestFailedError].Value);
                builder.CloseElement();
            }
            // The sequence numbers are fixed literals so Blazor's diffing can match elements
            // across renders, including when the alert block above is skipped.
            builder.OpenComponent<EditForm>(3);
            builder.AddAttribute(4, "Model", request);
            // EditForm calls SubmitForm only after the validators report no errors. Invalid input
            // never reaches the service.
            builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                // This validator applies the data-annotation rules declared on
                // ResetPasswordRequest and feeds the ValidationMessage components below.
                formBuilder.OpenComponent<DataAnnotationsValidator>(7);
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(8, "\r\n    ");

                formBuilder.OpenElement(9, "div");
                formBuilder.AddAttribute(10, "class", "form-group fv-plugins-icon-container");
                formBuilder.OpenElement(11, "label");
                formBuilder.AddAttribute(12, "class", "font-size-h6 font-weight-bolder text-dark");
                formBuilder.AddContent(13, NameLoc["Password"].Value);
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(14, "\r\n        ");
                formBuilder.OpenComponent<InputText>(15);
                formBuilder.AddAttribute(16, "id", "password");
                formBuilder.AddAttribute(17, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
                formBuilder.AddAttribute(18, "type", "password");
                formBuilder.AddAttribute(19, "name", "password");
                formBuilder.AddAttribute(20, "autocomplete", "off");
                // Value, ValueChanged and ValueExpression together form two-way binding.
                // ValueExpression tells InputText which model field it edits, which it needs in
                // order to attach validation messages to that field.
                formBuilder.AddAttribute(21, "Value", request.Password);
                formBuilder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => request.Password = value));
                formBuilder.AddAttribute(23, "ValueExpression", (Expression<Func<string>>)(() => request.Password));
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(24, "\r\n        ");
                formBuilder.OpenComponent<ValidationMessage<string>>(25);
                formBuilder.AddAttribute(26, "For", (Expression<Func<string>>)(() => request.Password));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(27, "\r\n    ");

                formBuilder.OpenElement(28, "div");
                formBuilder.AddAttribute(29, "class", "form-group fv-plugins-icon-container");
                formBuilder.OpenElement(30, "label");
                formBuilder.AddAttribute(31, "class", "font-size-h6 font-weight-bolder text-dark");
                formBuilder.AddContent(32, NameLoc["ConfirmPassword"].Value);
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(33, "\r\n        ");
                formBuilder.OpenComponent<InputText>(34);
                formBuilder.AddAttribute(35, "id", "confirmPassword");
                formBuilder.AddAttribute(36, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
                formBuilder.AddAttribute(37, "type", "password");
                formBuilder.AddAttribute(38, "name", "confirmPassword");
                formBuilder.AddAttribute(39, "autocomplete", "off");
                formBuilder.AddAttribute(40, "Value", request.ConfirmPassword);
                formBuilder.AddAttribute(41, "ValueChanged", EventCallback.Factory.Create<string>(this, value => request.ConfirmPassword = value));
                formBuilder.AddAttribute(42, "ValueExpression", (Expression<Func<string>>)(() => request.ConfirmPassword));
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(43, "\r\n        ");
                formBuilder.OpenComponent<ValidationMessage<string>>(44);
                formBuilder.AddAttribute(45, "For", (Expression<Func<string>>)(() => request.ConfirmPassword));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(46, "\r\n\r\n    ");

                formBuilder.OpenElement(47, "div");
                formBuilder.AddAttribute(48, "class", "container-login100-form-btn");
                formBuilder.OpenElement(49, "button");
                // When Sending is false, the concatenation leaves only a trailing space. When it
                // is true, the pulse class is appended.
                formBuilder.AddAttribute(50, "class", "login100-form-btn btn-hero-success " + (Sending ? "btn-pulse" : null));
                formBuilder.AddAttribute(51, "type", "submit");
                formBuilder.AddContent(52, CMSLoc["Send"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(53, "\r\n<br>");
        }

        /// <summary>
        /// The order of steps matters here. The session and token must be set on the request before
        /// ResetPasswordAsync sends it.
        /// </summary>
        private async Task SubmitForm()
        {
            // This reads a response saved earlier under this key. If nothing is stored, Session
            // keeps its current value, which is null unless an earlier submit set it.
            var response = await _localStorage.GetItemAsync<ResetPasswordResponse>("resetPasswordResponse");
            if (response != null)
                request.Session = response.Session;
            // Because this flag is set before the awaits, the re-render Blazor performs when the
            // handler first yields can already show the pulsing button.
            Sending = true;

            // If the key is absent, the token is sent as null and the service decides the outcome.
            request.Token = await _localStorage.GetItemAsync<string>("ResetPasswordToken");
            var result = await _userManager.ResetPasswordAsync(request);
            if (result.Succeeded)
            {
                // Sending stays true here because the page is left right away.
                _navigationManager.NavigateTo("/login");
            }
            else
            {
                // Resetting Sending stops the pulse, and setting requestStatus to 2 makes the
                // alert appear. Blazor re-renders after the handler completes, so the error shows
                // without an explicit StateHasChanged call.
                Sending = false;
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }
    }
}
