/*
 * Renders the page for a meeting link and sends the user into the meeting. On load it sends the
 * route code to the meeting manager. The response decides whether a full-name field is shown. On a
 * valid submit the page either repeats the join call with the entered name to get a URL, or reuses
 * the URL from the first response. It then does a full browser navigation to that URL. The markup
 * is built by hand with a RenderTreeBuilder, so each sequence number must stay fixed and unique
 * for diffing.
 */
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Meeting;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Requests.Exhibition.Meeting;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Meeting;

namespace Presentation.Client.Pages.Meeting
{
	/// <summary>
	/// AllowAnonymous lets visitors without a login open a join link.
	/// </summary>
	[Authorize, AllowAnonymous]
	[Microsoft.AspNetCore.Components.Route("/meeting/join/{code}")]
	[Microsoft.AspNetCore.Components.Layout(typeof(Shared.AuthLayout))]
	public class Join : ComponentBase
	{

		private bool requesting = false;
		/// <summary>
		/// Only the value 2 is used, to mark a failed request and show the red alert holding
		/// requestFailedError.
		/// </summary>
		private int requestStatus = 0;
		private string requestFailedError;
		private IMapper _mapper;
		private string lan = "fa";
		/// <summary>
		/// The same request object is sent on load with only Code set, and again on submit with
		/// Name filled in.
		/// </summary>
		private JoinMeetingRequest request = new JoinMeetingRequest();
		/// <summary>
		/// Starts as an empty object so the first render, which runs before the load call finishes,
		/// can read RequireName without a null check; its default false keeps the name field hidden
		/// until the server answers.
		/// </summary>
		private JoinMeetingResponse response = new JoinMeetingResponse();


		[Inject] private IMeetingManager _meetingManager { get; set; }



		[Inject]
		private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
		[Inject]
		private IPaymentManager _paymentManager { get; set; }

		[Inject]
		private IBoothManager _boothManager { get; set; }

		[Inject]
		private IFormManager _formManager { get; set; }



		// manager
		[Inject] private IUserManager _userManager { get; set; }
		[Inject] private IRoleManager _roleManager { get; set; }
		[Inject] private PreferenceManager _preferenceManager { get; set; }
		[Inject] private IHttpInterceptorManager _interceptor { get; set; }
		// services
		[Inject] private HttpClient _httpClient { get; set; }
		[Inject] private IAuthorizationService _authorizationService { get; set; }
		[Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
		[Inject] private ILocalStorageService _localStorage { get; set; }
		[Inject] private NavigationManager _navigationManager { get; set; }
		[Inject] private IAccountManager _accountManager { get; set; }
		[Inject] private IAuthenticationManager _authenticationManager { get; set; }
		// localization
		[Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
		[Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
		[Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
		[Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
		[Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
		[Inject] private IJSRuntime JS { get; set; }

		/// <summary>
		/// Filled from the {code} route segment, and copied into the request in OnInitializedAsync.
		/// </summary>
		[Parameter]
		public string Code { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<EditForm>(0);
			builder.AddAttribute(1, "Model", request);
			// OnValidSubmit fires only after the DataAnnotationsValidator below finds the request
			// model valid, so SubmitForm never runs for a model that fails its annotations.
			builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(SubmitForm)));
			// The EditContext argument is ignored; the body is rebuilt from this component's own
			// fields on every render.
			builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
			builder.CloseComponent();
		}

		private void BuildFormContent(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DataAnnotationsValidator>(4);
			builder.CloseComponent();
			builder.AddMarkupContent(5, "<p class=\"text-justify\" style=\"line-height:28px;\"> به بخش اتاق جلسات آنلاین سامانه نمونه خوش آمدید </p>\r\n\r\n\t<br>");

			// Set by a failed load or a failed submit, so the alert shows the latest error text.
			if (requestStatus == 2)
			{
				builder.OpenElement(6, "div");
				builder.AddAttribute(7, "class", "alert alert-danger");
				builder.AddContent(8, requestFailedError);
				builder.CloseElement();
			}

			// The name input appears only when the server's join response says a name is needed.
			if (response != null && response.RequireName)
			{
				builder.OpenElement(9, "div");
				builder.AddAttribute(10, "class", "form-group");

				builder.OpenElement(11, "label");
				builder.AddAttribute(12, "class", "font-size-h6 font-weight-bolder text-dark");
				builder.AddMarkupContent(13, "<span class=\"text-danger\">*</span> ");
				builder.AddContent(14, (string)NameLoc["FullName"]);
				builder.CloseElement();

				builder.OpenComponent<InputText>(15);
				builder.AddAttribute(16, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				builder.AddAttribute(17, "type", "text");
				builder.AddAttribute(18, "autocomplete", "off");
				builder.AddAttribute(19, "Value", request.Name);
				builder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { request.Name = value; }));
				// ValueExpression tells the form which property this input edits, so validation
				// messages for request.Name are matched to it.
				builder.AddAttribute(21, "ValueExpression", (Expression<Func<string>>)(() => request.Name));
				builder.CloseComponent();

				builder.OpenComponent<ValidationMessage<string>>(22);
				builder.AddAttribute(23, "For", (Expression<Func<string>>)(() => request.Name));
				builder.CloseComponent();

				builder.CloseElement();
			}

			builder.OpenComponent<ValidationSummary>(24);
			builder.CloseComponent();

			builder.OpenElement(25, "div");
			builder.AddAttribute(26, "class", "container-login100-form-btn");
			builder.OpenElement(27, "button");
			// A null suffix leaves a trailing space in the class string, which the browser
			// ignores.
			builder.AddAttribute(28, "class", "login100-form-btn btn-hero-success " + (requesting ? "btn-pulse" : null));
			builder.AddAttribute(29, "type", "submit");
			builder.AddMarkupContent(30, "\r\n\t\t\tورود به جلسه\r\n\t\t");
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// The first join call sends only the code. On success the response decides the form's
		/// shape. On failure the server's title is shown, except that a 404 gets a fixed local
		/// message instead.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			request.Code = Code;
			var result = await _meetingManager.JoinMeetingAsync(request);
			if (result.Succeeded)
			{
				this.response = result.Data;
				this.StateHasChanged();
			}
			else
			{
				requesting = false;
				requestStatus = 2;
				requestFailedError = result.Title;
				if (result.Status == 404)
				{
					requestFailedError = "اتاق جلسه یافت نشد";
				}
			}
			lan = CMSLoc["Lan"];
		}

		/// <summary>
		/// If a name is required, an empty or whitespace name sets an error and skips the call.
		/// Otherwise a second join call with the name returns the URL. When no name is needed, the
		/// URL from the load response is used.
		/// </summary>
		private async Task SubmitForm()
		{
			var url = "";
			if (response.RequireName == true)
			{
				if (string.IsNullOrWhiteSpace(request.Name))
				{
					requesting = false;
					requestStatus = 2;
					requestFailedError = "لطفا نام و نام خانوادگی را وارد نمایید";
				}
				else
				{
					var result = await _meetingManager.JoinMeetingAsync(request);
					if (result.Succeeded)
					{
						url = result.Data.Url;
					}
					else
					{
						requesting = false;
						requestStatus = 2;
						requestFailedError = result.Title;
					}
				}
			}
			else
			{
				url = response.Url;
			}

			// An empty URL means one of the error paths above ran. The component re-renders after
			// the event, showing the alert in place of navigating.
			if (!string.IsNullOrEmpty(url))
			{
				// forceLoad makes the browser do a real page load instead of client-side routing,
				// which a meeting URL outside this app needs.
				_navigationManager.NavigateTo(url, forceLoad: true);
			}
		}

	}
}
