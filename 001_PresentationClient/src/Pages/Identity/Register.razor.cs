/*
 * Renders a registration form for a mobile number and, on valid submit, normalizes the number and
 * asks the user manager to register it. On success the register response goes to local storage and
 * the user is sent to phone confirmation. If registration fails, an OTP is requested for the same
 * number instead, leading to an OTP confirmation page; only when that also fails is an error
 * shown. On initialization the component prefills the number and stores redirect targets in local
 * storage, depending on the booth route value and the RedirectUrl query parameter. The registering
 * and registerStatus fields are shared between CreateUser and the render tree to drive the button
 * pulse and the error alert.
 */
using System.Threading.Tasks;
using Presentation.Client.Helpers;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Shared.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System;
using System.Net.Http;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Shared;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Requests.Identity.Register;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Identity.Register;
using Shared.Responses.Identity.OTP;
using Microsoft.AspNetCore.Components.Rendering;
using Shared.Requests.Identity.OTP;

namespace Presentation.Client.Pages.Identity
{
	[AllowAnonymous]
	[Authorize]
	[Layout(typeof(AuthLayout))]
	[Route("/register")]
	[Route("/register/{test}")]
	[Route("/register/booth/{booth}")]
	public class Register : ComponentBase
	{
		/// <summary>
		/// The form model bound to the EditForm; the same instance is changed by the input binding
		/// and by CreateUser's normalization before it is sent.
		/// </summary>
		RegisterRequest request = new RegisterRequest();

		bool registering;
		/// <summary>
		/// 0 before any submit, 1 after a registration or OTP request succeeded, 2 after both
		/// failed; only 2 changes what is rendered.
		/// </summary>
		int registerStatus;
		string registerFailedError;

		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			// The alert appears above the form only after a failed attempt.
			if (registerStatus == 2)
			{
				__builder.OpenElement(0, "div");
				__builder.AddAttribute(1, "class", "alert alert-danger");
				__builder.AddContent(2, registerFailedError);
				__builder.CloseElement();
			}

			__builder.OpenComponent<EditForm>(3);
			__builder.AddAttribute(4, "Model", (object)request!);
			// CreateUser runs only when DataAnnotationsValidator finds the model valid, so the
			// mobile field's validation gates every server call.
			__builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, CreateUser));
			__builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(
				(context) => (__builder2) => {
					__builder2.OpenComponent<DataAnnotationsValidator>(7);
					__builder2.CloseComponent();
					__builder2.AddMarkupContent(8, "\r\n\t");

					__builder2.OpenElement(9, "div");
					__builder2.AddAttribute(10, "class", "form-group fv-plugins-icon-container");

					__builder2.OpenElement(11, "label");
					__builder2.AddAttribute(12, "class", "font-size-h6 font-weight-bolder text-dark");
					__builder2.AddMarkupContent(13, "<span class=\"text-danger\">*</span> ");
					__builder2.AddContent(14, NameLoc["Username"]);
					__builder2.CloseElement();

					__builder2.AddMarkupContent(15, "\r\n\t\t");

					__builder2.OpenComponent<InputText>(16);
					__builder2.AddAttribute(17, "dir", "ltr");
					__builder2.AddAttribute(18, "id", "mobile");
					__builder2.AddAttribute(19, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
					__builder2.AddAttribute(20, "type", "text");
					__builder2.AddAttribute(21, "name", "mobile");
					__builder2.AddAttribute(22, "autocomplete", "off");
					__builder2.AddAttribute(23, "Value", request.Mobile);
					// Two-way binding: each edit is written back into request.Mobile, and the
					// ValueExpression lets ValidationMessage match errors to this field.
					__builder2.AddAttribute(24, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback((object)this, __value => request.Mobile = __value, request.Mobile)));
					__builder2.AddAttribute(25, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => request.Mobile));
					__builder2.CloseComponent();

					__builder2.AddMarkupContent(26, "\r\n\t\t");

					__builder2.OpenComponent<ValidationMessage<string>>(27);
					__builder2.AddAttribute(28, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => request.Mobile));
					__builder2.CloseComponent();
					__builder2.CloseElement();

					__builder2.AddMarkupContent(29, "\r\n\r\n\t");

					__builder2.OpenElement(30, "div");
					__builder2.AddAttribute(31, "class", "container-login100-form-btn");

					__builder2.OpenElement(32, "button");
					// While a request is pending the button gets btn-pulse; when registering is
					// false, null is concatenated and only a trailing space remains.
					__builder2.AddAttribute(33, "class", $"login100-form-btn btn-hero-success " + (registering ? "btn-pulse" : null));
					__builder2.AddAttribute(34, "type", "submit");
					__builder2.AddContent(35, CMSLoc["Register"]);
					__builder2.CloseElement();
					__builder2.CloseElement();

					__builder2.AddMarkupContent(36, "\r\n\r\n\t");

					__builder2.OpenComponent<ValidationSummary>(37);
					__builder2.CloseComponent();
				}
			));
			__builder.CloseComponent();

			__builder.AddMarkupContent(38, "\r\n<br>\r\n\r\n");

			__builder.OpenElement(39, "small");
			__builder.AddAttribute(40, "class", "form-text  text-center");
			__builder.AddContent(41, CMSLoc["RegisteredBefore"]);
			__builder.AddContent(42, " ");
			__builder.OpenElement(43, "a");
			__builder.AddAttribute(44, "href", "/login");
			__builder.OpenElement(45, "strong");
			__builder.AddContent(46, CMSLoc["Login"]);
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
		}

		/// <summary>
		/// Filled from the redirectUrl query string value.
		/// </summary>
		[SupplyParameterFromQuery]
		[Parameter] public string ? RedirectUrl   { get; set; }


		[Parameter]
		public string Test { get; set; }
		/// <summary>
		/// Bound from /register/booth/{booth}; any non-null value makes OnInitializedAsync store
		/// the booth redirect.
		/// </summary>
		[Parameter]
		public string Booth { get; set; }
		public DateTime? TestDateTime { get; set; } = DateTime.Now;
		public string lan { get; set; }
		protected override async Task OnInitializedAsync()
		{
			lan = CMSLoc["Lan"];
			// Prefills the prefix so the user types after it; CreateUser strips the space later.
			request.Mobile = "+98 ";
			if (Booth != null)
			{
				await _localStorage.SetItemAsync("redirectUri", "/booth/register");
			}
			// When both values are present, this block runs second, so "redirectUri" ends up as
			// "/app/redirect" and the booth value is overwritten.
			if (RedirectUrl != null)
			{

				await _localStorage.SetItemAsync("appRedirectUrl", RedirectUrl);
				await _localStorage.SetItemAsync("redirectUri", "/app/redirect");

			}

		}
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			try
			{
				if (firstRender)
				{
					// Runs once, after the input exists in the DOM; any JS failure is swallowed so
					// the page keeps working.
					await JS.InvokeVoidAsync("TelInput");
				}
			}
			catch { }
		}



		private async Task CreateUser()
		{
			// Maps Persian digit characters to ASCII digits so the prefix checks below can see
			// "09" and "+98".
			request.Mobile = request.Mobile.Replace("۰", "0").Replace("۱", "1").Replace("۲", "2").Replace("۳", "3")
				.Replace("۴", "4").Replace("۵", "5").Replace("۶", "6").Replace("۷", "7").Replace("۸", "8").Replace("۹", "9");
			request.Mobile = request.Mobile.Replace(" ", "");
			// Example: "0912 345 6789" becomes "09123456789" after space removal, then
			// "123456789", then "+989123456789".
			if (request.Mobile.StartsWith("09"))
			{
				request.Mobile = request.Mobile.Substring(2);
				request.Mobile = "+989" + request.Mobile;
			}
			// Covers the prefilled prefix followed by a leading-zero number: "+98 09123456789"
			// becomes "+9809123456789" after space removal and then "+989123456789".
			if (request.Mobile.StartsWith("+9809"))
			{
				request.Mobile = request.Mobile.Replace("+9809", "+989");
			}
			// Set before the await so a render during the request shows the pulsing button; every
			// outcome below clears it.
			registering = true;
			var response = await _userManager.RegisterUserAsync(request);
            if (response.Succeeded)
            {
                registering = false;
                registerStatus = 1;
				// The response data is stored under "registerResponse" before navigating, so it
				// stays available after the page change.
				await _localStorage.SetItemAsync<RegisterResponse>("registerResponse", response.Data);
				_navigationManager.NavigateTo("/confirm-phonenumber/", false);
            }
			else
			{
			 // A failed registration falls back to requesting an OTP for the already normalized
			 // number, which sends the user to a separate confirmation route.
			 var r = new OTPRequest();
			 r.Mobile = request.Mobile;
			 var s = await _userManager.OTPRequestAsync(r);
			 if (s.Succeeded)
			 {
				 registering = false;
				 registerStatus = 1;
				 await _localStorage.SetItemAsync<OTPRequestResponse>("otpRequestResponse", s.Data);
				 _navigationManager.NavigateTo("/otp/confirm-phonenumber/", false);
			 }
		
		
			 	else
			 	{
				 	// Reached only when both calls fail; status 2 makes the alert render with
				 	// registerFailedError, and JS.SwalError also receives the localized "Lan"
				 	// value.
				 	registering = false;
				 	registerStatus = 2;
				 	registerFailedError = response.Title;
				 	await JS.SwalError(CMSLoc["Lan"],response.Title);
			 	}
			}
		}

		[Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
		[Inject] private IPaymentManager _paymentManager { get; set; }
		[Inject] private IBoothManager _boothManager { get; set; }
		[Inject]IFormManager _formManager { get; set; }
		/// <summary>
		/// CreateUser depends on this service together with _localStorage, _navigationManager and
		/// JS.
		/// </summary>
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
