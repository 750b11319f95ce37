/*
 * Renders a form where a newly registered user enters the code sent to their phone, and a button
 * that can ask for the code again once a countdown reaches zero. OnInitializedAsync takes the
 * session from the registration response kept in browser local storage. It also starts a
 * one-second timer that lowers Secound and re-renders the page. Submitting sends the code and
 * session through the user manager. On success the result is stored under "verifyResponse" and the
 * user moves to the basic-info step; on failure an error alert appears. Resending restarts the
 * countdown, and Dispose stops the timer when the component is removed.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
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
using Shared.Requests.Identity.Register;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Identity.Register;
using Shared.Wrapper;

using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Timers;



namespace Presentation.Client.Pages.Identity
{
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(AuthLayout))]
    [Route("/confirm-phonenumber")]
    public partial class ConfirmPhoneNumber : ComponentBase, IDisposable
    {
        /// <summary>
        /// Created in OnInitializedAsync and released in Dispose. Its Elapsed handler runs off the
        /// render thread, which is why that handler goes through InvokeAsync.
        /// </summary>
        private System.Timers.Timer aTimer;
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
		/// Sending adds btn-pulse to the buttons while a request is pending. requestStatus 1
		/// renders the success alert, 2 renders requestFailedError in a danger alert, and 0 renders
		/// neither.
		/// </summary>
		private bool Sending = false;
		private int requestStatus = 0;
		private string requestFailedError = "";

		/// <summary>
		/// The render tree is written by hand, and each sequence number is a fixed literal so the
		/// diff can match frames between renders. New frames need numbers that don't collide with
		/// others in the same builder; the ChildContent lambda has its own builder.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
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
			// OnValidSubmit fires only after DataAnnotationsValidator accepts request, so
			// ConfirmUserPhoneNumber runs only for a model that passes its annotations.
			builder.AddAttribute(8, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ConfirmUserPhoneNumber));
			builder.AddAttribute(9, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
			{
				formBuilder.OpenComponent<DataAnnotationsValidator>(10);
				formBuilder.CloseComponent();
				formBuilder.AddMarkupContent(11, "\r\n\t");
				formBuilder.OpenElement(12, "div");
				formBuilder.AddAttribute(13, "class", "form-group fv-plugins-icon-container");
				formBuilder.OpenElement(14, "label");
				formBuilder.AddAttribute(15, "class", "font-size-h6 font-weight-bolder text-dark");
				formBuilder.AddContent(16, NameLoc["ConfirmCode"].Value);
				formBuilder.CloseElement();
				formBuilder.AddMarkupContent(17, "\r\n\t\t");
				formBuilder.OpenComponent<InputText>(18);
				formBuilder.AddAttribute(19, "id", "confirmCode");
				formBuilder.AddAttribute(20, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				// type=number only changes the browser input; the bound value still reaches
				// request.Code as a string.
				formBuilder.AddAttribute(21, "type", "number");
				formBuilder.AddAttribute(22, "name", "confirmCode");
				formBuilder.AddAttribute(23, "autocomplete", "off");
				formBuilder.AddAttribute(24, "Value", request.Code);
				// ValueChanged writes the typed text back, and ValueExpression names the field for
				// the EditContext, so the ValidationMessage below can show errors for
				// request.Code.
				formBuilder.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { request.Code = value; }));
				formBuilder.AddAttribute(26, "ValueExpression", (Expression<Func<string>>)(() => request.Code));
				formBuilder.CloseComponent();
				formBuilder.AddMarkupContent(27, "\r\n\t\t");
				formBuilder.OpenComponent<ValidationMessage<string>>(28);
				formBuilder.AddAttribute(29, "For", (Expression<Func<string>>)(() => request.Code));
				formBuilder.CloseComponent();
				formBuilder.CloseElement();
				formBuilder.AddMarkupContent(30, "\r\n\t");
				formBuilder.OpenElement(31, "div");
				formBuilder.AddAttribute(32, "class", "container-login100-form-btn");
				formBuilder.OpenElement(33, "button");
				formBuilder.AddAttribute(34, "class", "login100-form-btn btn-hero-success " + (Sending ? "btn-pulse" : null));
				formBuilder.AddAttribute(35, "type", "submit");
				formBuilder.AddContent(36, CMSLoc["Send"].Value);
				formBuilder.CloseElement();
				formBuilder.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(37, "\r\n\r\n<br>");

			// While the countdown runs, the resend slot shows a disabled button with the seconds
			// left and no click handler. At zero, the same slot gets an enabled button wired to
			// ResendCode.
			if (Secound != 0)
			{
				// LocalizedString converts to string for this comparison, so only an exact "fa"
				// picks the Persian text; any other value picks the English one.
				if (CMSLoc["Lan"] == "fa")
				{
					builder.OpenElement(38, "div");
					builder.AddAttribute(39, "class", "container-login100-form-btn");
					builder.OpenElement(40, "button");
					builder.AddAttribute(41, "class", "login100-form-btn btn-hero-warning disabled");
					builder.AddMarkupContent(42, "\r\n\t\t\t\tارسال مجدد کد ثبت نام پس از ");
					builder.AddContent(43, Secound);
					builder.AddMarkupContent(44, " ثانیه\r\n\t\t\t");
					builder.CloseElement();
					builder.CloseElement();
				}
				else
				{
					builder.OpenElement(45, "div");
					builder.AddAttribute(46, "class", "container-login100-form-btn");
					builder.OpenElement(47, "button");
					builder.AddAttribute(48, "class", "login100-form-btn btn-hero-warning disabled");
					builder.AddMarkupContent(49, "\r\n\t\t\t\tRe-send the code after ");
					builder.AddContent(50, Secound);
					builder.AddMarkupContent(51, " seconds\r\n\t\t\t");
					builder.CloseElement();
					builder.CloseElement();
				}
			}
			if (Secound == 0)
			{
				if (CMSLoc["Lan"] == "fa")
				{
					builder.OpenElement(52, "div");
					builder.AddAttribute(53, "class", "container-login100-form-btn");
					builder.OpenElement(54, "button");
					builder.AddAttribute(55, "class", "login100-form-btn btn-hero-warning " + (Sending ? "btn-pulse" : null));
					builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendCode));
					builder.AddMarkupContent(57, "\r\n\t\t\t\tارسال مجدد کد ثبت نام\r\n\t\t\t");
					builder.CloseElement();
					builder.CloseElement();
				}
				else
				{
					builder.OpenElement(58, "div");
					builder.AddAttribute(59, "class", "container-login100-form-btn");
					builder.OpenElement(60, "button");
					builder.AddAttribute(61, "class", "login100-form-btn btn-hero-warning " + (Sending ? "btn-pulse" : null));
					builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendCode));
					builder.AddMarkupContent(63, "\r\n\t\t\t\tRe-send registration code\r\n\t\t\t");
					builder.CloseElement();
					builder.CloseElement();
				}
			}

			builder.AddMarkupContent(64, "<br>\r\n\r\n");
			builder.OpenElement(65, "small");
			builder.AddAttribute(66, "class", "form-text  text-center");
			builder.AddContent(67, CMSLoc["RegisteredBefore"].Value);
			builder.AddContent(68, " ");
			builder.OpenElement(69, "a");
			builder.AddAttribute(70, "href", "/login");
			builder.OpenElement(71, "strong");
			builder.AddContent(72, CMSLoc["Login"].Value);
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		[Parameter] public string UserId { get; set; }
		private string redirectUri { get; set; }
		public RegisterResponse registerResponse { get; set; }
        /// <summary>
        /// Seconds left before a resend is offered. It starts at 30, drops by one each timer tick,
        /// rests at 0, and is set to 20 after each successful resend.
        /// </summary>
        int Secound = 30;

		/// <summary>
		/// Model bound to the form: Session is filled from local storage in OnInitializedAsync and
		/// Code from the input.
		/// </summary>
		VerifyRequest request = new VerifyRequest();		
		/// <summary>
		/// The registration page must already have stored "registerResponse". If that key is
		/// missing, no session is sent and the code is refused.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			redirectUri = await _localStorage.GetItemAsync<string>("redirectUri");

			registerResponse = await
			   _localStorage.GetItemAsync<RegisterResponse>("registerResponse");
			request.Session = registerResponse?.Session;
			
			
				aTimer = new System.Timers.Timer();
				// The counter is lowered only while above zero, so it stops at 0, but a re-render
				// is still requested on every tick after that.
				aTimer.Elapsed += new ElapsedEventHandler(async (s, e) =>
				{
					if (Secound > 0)
					{
						Secound--;
					}
					// Elapsed is raised on a thread-pool thread, so StateHasChanged has to be
					// dispatched through InvokeAsync onto the component's renderer context.
					await InvokeAsync(StateHasChanged);
				});
			    // Set the Interval to 1 seconds.
			    aTimer.Interval = 1000;
			    aTimer.Start();
			
		}
		private async Task ConfirmUserPhoneNumber()
		{
			// Set before the first await, so the render at that await already shows the pulsing
			// submit button.
			Sending = true;


			var result = await _userManager.VerifyAsync(request);
			if (result.Succeeded)
			{
				// The verification result is kept in local storage so the next registration step
				// can read it after navigation.
				await _localStorage.SetItemAsync("verifyResponse", result.Data);
				// forceLoad false keeps this an in-app navigation, so the Blazor app and its
				// injected services are not reloaded.
				_navigationManager.NavigateTo("/register/basicinfo", forceLoad: false);

			}
			else
			{
				// On this path the message ignores the server's details and is one of two fixed
				// texts saying the code is wrong, chosen by the Lan key.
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
		/// The session is read again from local storage instead of from the field, so it matches
		/// whatever the registration page stored last. A missing entry sends no session.
		/// </summary>
		private async Task ResendCode()
		{
			var registerResponse = await _localStorage.GetItemAsync<RegisterResponse>("registerResponse");
			ResendRequest request = new ResendRequest();
			request.Session = registerResponse?.Session;

			// The session is read before Sending is set, so the pulse appears only once the resend
			// request itself is awaited.
			Sending = true;
			var result = await _userManager.ResendAsync(request);
			if (result.Succeeded)
			{
				// Restarting at 20 hides the enabled resend button again; the timer brings it back
				// when the counter reaches 0.
				Secound = 20;
				Sending = false;

				await InvokeAsync(StateHasChanged);
			}
			else
			{
				Sending = false;
				requestStatus = 2;
				// Unlike a failed verification, a failed resend shows the server's Title exactly
				// as returned.
				requestFailedError = result.Title;
			}
		}

		/// <summary>
		/// Blazor calls Dispose when the component is removed. Stopping the timer first keeps later
		/// Elapsed events from re-rendering a component that is gone. The null-conditional calls
		/// cover disposal before OnInitializedAsync has created the timer.
		/// </summary>
		public void Dispose()
		{
			aTimer?.Stop();
			aTimer?.Dispose();
		}
	}
}
