/*
 * Renders a form that asks for the user's mobile number to start a password reset. OnInitialized
 * fills the field with a "+98 " prefix. After the first render, a page script function named
 * TelInput is invoked. On a valid submit, the number is rewritten to ASCII digits without spaces
 * and sent to the user manager. Success stores the returned data under "resetPasswordResponse" and
 * navigates to the reset confirmation page; failure shows the server's title in an alert.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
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
using Presentation.Client.Shared;
using Shared.Requests.Identity;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Wrapper;

using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;



namespace Presentation.Client.Pages.Identity
{
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(AuthLayout))]
    [Route("/forgot-password")]
    public partial class ForgotPassword : ComponentBase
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
        [Inject] private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JS { get; set; }

		/// <summary>
		/// Same status scheme as the phone confirmation page, but only value 2 renders anything
		/// here; 1 is set just before navigating away.
		/// </summary>
		private bool Sending = false;
		private int requestStatus = 0;
		private string requestFailedError = "";

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			if (requestStatus == 2)
			{
				builder.OpenElement(0, "div");
				builder.AddAttribute(1, "class", "alert alert-danger");
				// requestFailedError is used as a key into ErrorLoc. IStringLocalizer returns the
				// key text when no entry matches, so an untranslated server title is still shown.
				builder.AddContent(2, ErrorLoc[requestFailedError].Value);
				builder.CloseElement();
			}

			builder.OpenComponent<EditForm>(3);
			builder.AddAttribute(4, "Model", request);
			builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
			builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
			{
				formBuilder.OpenComponent<DataAnnotationsValidator>(7);
				formBuilder.CloseComponent();
				formBuilder.AddMarkupContent(8, "\r\n\t");
				formBuilder.OpenElement(9, "div");
				formBuilder.AddAttribute(10, "class", "form-group fv-plugins-icon-container");
				formBuilder.OpenElement(11, "label");
				formBuilder.AddAttribute(12, "class", "font-size-h6 font-weight-bolder text-dark");
				formBuilder.AddMarkupContent(13, "<span class=\"text-danger\">*</span> ");
				formBuilder.AddContent(14, NameLoc["Username"].Value);
				formBuilder.CloseElement();
				formBuilder.AddMarkupContent(15, "\r\n\t\t");
				formBuilder.OpenComponent<InputText>(16);
				// dir=ltr keeps the plus sign and digits in typed order even when the surrounding
				// page is laid out right to left.
				formBuilder.AddAttribute(17, "dir", "ltr");
				formBuilder.AddAttribute(18, "id", "mobile");
				formBuilder.AddAttribute(19, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				formBuilder.AddAttribute(20, "type", "text");
				formBuilder.AddAttribute(21, "name", "mobile");
				formBuilder.AddAttribute(22, "autocomplete", "off");
				// Value, ValueChanged and ValueExpression bind the input two-way to
				// request.Mobile, so rewrites made in SubmitForm show up in the field on the next
				// render.
				formBuilder.AddAttribute(23, "Value", request.Mobile);
				formBuilder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { request.Mobile = value; }));
				formBuilder.AddAttribute(25, "ValueExpression", (Expression<Func<string>>)(() => request.Mobile));
				formBuilder.CloseComponent();
				formBuilder.AddMarkupContent(26, "\r\n\t\t");
				formBuilder.OpenComponent<ValidationMessage<string>>(27);
				formBuilder.AddAttribute(28, "For", (Expression<Func<string>>)(() => request.Mobile));
				formBuilder.CloseComponent();
				formBuilder.CloseElement();
				formBuilder.AddMarkupContent(29, "\r\n\t");
				formBuilder.OpenElement(30, "div");
				formBuilder.AddAttribute(31, "class", "container-login100-form-btn");
				formBuilder.OpenElement(32, "button");
				formBuilder.AddAttribute(33, "class", "login100-form-btn btn-hero-success " + (Sending ? "btn-pulse" : null));
				formBuilder.AddAttribute(34, "type", "submit");
				formBuilder.AddContent(35, CMSLoc["Send"].Value);
				formBuilder.CloseElement();
				formBuilder.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(36, "\r\n<br>\r\n\r\n");
			builder.OpenElement(37, "small");
			builder.AddAttribute(38, "class", "form-text  text-center");
			builder.AddContent(39, CMSLoc["ForLogin"].Value);
			builder.AddContent(40, " ");
			builder.OpenElement(41, "a");
			builder.AddAttribute(42, "href", "/login");
			builder.OpenElement(43, "strong");
			builder.AddContent(44, CMSLoc["Login"].Value);
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// The form's model. Mobile is its only bound field, and SubmitForm rewrites it in place
		/// before sending.
		/// </summary>
		GetCodeResetPasswordRequest request = new GetCodeResetPasswordRequest();
		protected override void OnInitialized()
		{
			// Gives Mobile a starting prefix that the rules in SubmitForm expect. For example,
			// "+98 0912..." collapses to "+98912...".
			request.Mobile = "+98 ";
		}

		/// <summary>
		/// The script runs only on the first render, once the input exists in the DOM. Any
		/// exception from the call is swallowed, so the form still works as a plain text input.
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
		private async Task SubmitForm()
		{

			// Set before the first await, so the submit button pulses while the request is
			// pending.
			Sending = true;

			
				// Each Persian digit becomes its ASCII digit and all spaces are removed, so "۰۹۱۲
				// ..." becomes "0912..." before the prefix rules below run.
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
			    request.Mobile = request.Mobile.Replace(" ", "");

				// A local number starting with 09 loses those two characters and gains "+989". For
				// example, "0912..." becomes "+989" + "12..." = "+98912...".
				if (request.Mobile.StartsWith("09"))
				{
					request.Mobile = request.Mobile.Substring(2);
					request.Mobile = "+989" + request.Mobile;
				}

				// Handles the prefilled prefix followed by a local number: "+98 0912..." is
				// "+980912..." after space removal, and swapping "+9809" for "+989" gives
				// "+98912...".
				if (request.Mobile.StartsWith("+9809"))
				{
					request.Mobile = request.Mobile.Replace("+9809", "+989");
				}
			

			// Numbers that match neither rule, such as "+98912..." typed in full, are sent as they
			// are after digit and space cleanup.
			var result = await _userManager.GetCodeResetPasswordAsync(request);
			if (result.Succeeded)
			{
				requestStatus = 1;
				Sending = false;
				// The returned data is kept in local storage so the confirmation page can read it
				// after navigation.
				await _localStorage.SetItemAsync("resetPasswordResponse", result.Data);
				_navigationManager.NavigateTo("/confirmforresetpassword/",forceLoad:false);
			}
			else
			{
				Sending = false;
				requestStatus = 2;
				// The server title feeds the localized alert in BuildRenderTree. Mobile keeps its
				// rewritten form, so on retry the user sees the normalised number in the field.
				requestFailedError = result.Title;
			}
		}

	}
}
