/*
 * Renders an admin form for composing a push notification, building the render tree by hand
 * instead of with Razor markup. The form holds title and body fields with _Fa and _En suffixes, an
 * image URL, audience conditions and an on-click target. BuildRenderTree draws an optional error
 * alert and a card whose EditForm binds to the single request object. BuildFormContent lays out
 * each field through AddInputGroup and AddLabel, each wrapped in its own render region. On a valid
 * submit, SubmitForm passes request to the push notification manager, then either navigates to the
 * list page or keeps the returned title for the alert.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.PushNotification;
using Shared.Responses.Identity;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.PushNotification
{
	/// <summary>
	/// Both routes render this component; Id is read only to choose which header title is shown.
	/// </summary>
	[Authorize]
	[Route("/pushNotification/create")]
	[Route("/pushNotification/edit/{Id:int}")]
	public class AddEdit : ComponentBase
	{
		/// <summary>
		/// Applied to every text, number and select input so that all fields share one look.
		/// </summary>
		private const string InputCssClass = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";

		[Parameter]
		public int? Id { get; set; }


		[Inject] private IPushNotificationManager _pushNotificationManager { get; set; }
		[Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
		[Inject] private IPaymentManager _paymentManager { get; set; }
		[Inject] private IBoothManager _boothManager { get; set; }
		[Inject] private IFormManager _formManager { get; set; }
		[Inject] private IUserManager _userManager { get; set; }
		[Inject] private IRoleManager _roleManager { get; set; }
		[Inject] private Infrastructure.Managers.Preferences.PreferenceManager _preferenceManager { get; set; }
		[Inject] private Infrastructure.Managers.Interceptors.IHttpInterceptorManager _interceptor { get; set; }
		[Inject] private HttpClient _httpClient { get; set; }
		[Inject] private IAuthorizationService _authorizationService { get; set; }
		[Inject] private Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }
		[Inject] private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
		[Inject] private NavigationManager _navigationManager { get; set; }
		[Inject] private Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }
		[Inject] private Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }
		[Inject] private IStringLocalizer<global::Shared.Resources.MenuResource> MenuLoc { get; set; }
		[Inject] private IStringLocalizer<global::Shared.Resources.ErrorMessageResource> ErrorLoc { get; set; }
		[Inject] private IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
		[Inject] private IStringLocalizer<global::Shared.Resources.DisplayNameResource> NameLoc { get; set; }
		[Inject] private IStringLocalizer<global::Shared.Resources.CMSResource> CMSLoc { get; set; }
		[Inject] private IJSRuntime JS { get; set; }


		/// <summary>
		/// The one model that the EditForm validates and every input writes into. Rendering reads
		/// request.Condition and request.OnClick directly, so both must be non-null before the
		/// first render.
		/// </summary>
		private global::Shared.Requests.Exhibition.PushNotification.PushNotificationRequest request = new global::Shared.Requests.Exhibition.PushNotification.PushNotificationRequest();
		private string uploadLink = "";

		/// <summary>
		/// True while AddAsync is pending; the submit button adds the pulse class during that time.
		/// </summary>
		private bool requesting = false;
		/// <summary>
		/// 0 means nothing has been submitted yet, 1 means success and 2 means failure. Only 2
		/// changes the output, by showing the error alert.
		/// </summary>
		int requestStatus = 0;
		private string requestFailedError;
		private IMapper _mapper;

		/// <summary>
		/// Does nothing, so on both routes the form starts from the freshly constructed request.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The alert sits above the card and shows the Title of the last failed result.
			if (requestStatus == 2)
			{
				builder.OpenElement(0, "div");
				builder.AddAttribute(1, "class", "alert alert-danger");
				builder.AddContent(2, requestFailedError);
				builder.CloseElement();
			}

			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "card card-xl-stretch mb-xl-8");

			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "card-header ");
			// Each branch has its own sequence number (7 or 8), so the diff treats the two header
			// texts as distinct frames.
			if (!Id.HasValue)
			{
				builder.AddContent(7, CMSLoc["CreateTitle"].Value);
			}
			else
			{
				builder.AddContent(8, CMSLoc["EditTitle"].Value);
			}
			builder.CloseElement();

			builder.OpenElement(9, "div");
			builder.AddAttribute(10, "class", "card-body");
			builder.OpenComponent<EditForm>(11);
			builder.AddAttribute(12, "Model", request);
			// Blazor calls this only after DataAnnotationsValidator passes, so an invalid form
			// never reaches AddAsync.
			builder.AddAttribute(13, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
			// The lambda ignores the EditContext it receives and returns BuildFormContent as the
			// fragment. Fields therefore read request directly rather than going through the
			// context.
			builder.AddAttribute(14, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
			builder.CloseComponent();
			builder.CloseElement();

			builder.CloseElement();
		}

		/// <summary>
		/// Each field occupies one top-level sequence number, from 1 to 15. Because each one opens
		/// a region, the helpers can restart their own numbering at 0 without clashing.
		/// </summary>
		private void BuildFormContent(RenderTreeBuilder builder)
		{
			// Must come first inside the form, so that data-annotation rules on request feed the
			// ValidationMessage under each field.
			builder.OpenComponent<DataAnnotationsValidator>(0);
			builder.CloseComponent();

			AddInputGroup<InputText, string>(builder, 1, "Title_Fa", request.Title_Fa, value => request.Title_Fa = value, () => request.Title_Fa);
			AddInputGroup<InputText, string>(builder, 2, "Body_Fa", request.Body_Fa, value => request.Body_Fa = value, () => request.Body_Fa);
			AddInputGroup<InputText, string>(builder, 3, "Title_En", request.Title_En, value => request.Title_En = value, () => request.Title_En);
			AddInputGroup<InputText, string>(builder, 4, "Body_En", request.Body_En, value => request.Body_En = value, () => request.Body_En);

			AddInputGroup<InputText, string>(builder, 5, "ImageUrl", request.ImageUrl, value => request.ImageUrl = value, () => request.ImageUrl);

			// A nullable int input, so clearing the box stores null rather than 0.
			AddInputGroup<InputNumber<int?>, int?>(builder, 6, "MustHaveTicketId", request.Condition.MustHaveTicketId, value => request.Condition.MustHaveTicketId = value, () => request.Condition.MustHaveTicketId);
			AddInputGroup<InputNumber<int?>, int?>(builder, 7, "MustHaveRoleId", request.Condition.MustHaveRoleId, value => request.Condition.MustHaveRoleId = value, () => request.Condition.MustHaveRoleId);

			// These four fields take lists of integers through InputNumbers, which binds a
			// List<int> as a whole. Each setter replaces the list rather than editing it in place.
			AddInputGroup<InputNumbers, List<int>>(builder, 8, "MustHaveAllOfTheseInterests", request.Condition.MustHaveAllOfTheseInterests, value => request.Condition.MustHaveAllOfTheseInterests = value, () => request.Condition.MustHaveAllOfTheseInterests);
			AddInputGroup<InputNumbers, List<int>>(builder, 9, "MustHaveOneOfTheseInterests", request.Condition.MustHaveOneOfTheseInterests, value => request.Condition.MustHaveOneOfTheseInterests = value, () => request.Condition.MustHaveOneOfTheseInterests);
			AddInputGroup<InputNumbers, List<int>>(builder, 10, "UserIds", request.Condition.UserIds, value => request.Condition.UserIds = value, () => request.Condition.UserIds);
			AddInputGroup<InputNumbers, List<int>>(builder, 11, "SendOnlyToTheseDevices", request.Condition.SendOnlyToTheseDevices, value => request.Condition.SendOnlyToTheseDevices = value, () => request.Condition.SendOnlyToTheseDevices);

			AddInputGroup<InputText, string>(builder, 12, "Param1", request.OnClick.Param1, value => request.OnClick.Param1 = value, () => request.OnClick.Param1);
			AddInputGroup<InputText, string>(builder, 13, "Param2", request.OnClick.Param2, value => request.OnClick.Param2 = value, () => request.OnClick.Param2);

			builder.OpenRegion(14);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-group");
			AddLabel(builder, 2, "Section");
			// Written out inline instead of through AddInputGroup, because the select needs its
			// option list as ChildContent.
			builder.OpenComponent<InputSelect<string>>(3);
			builder.AddAttribute(4, "class", InputCssClass);
			builder.AddAttribute(5, "Value", request.OnClick.Section);
			builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, value => request.OnClick.Section = value));
			builder.AddAttribute(7, "ValueExpression", (Expression<Func<string>>)(() => request.OnClick.Section));
			builder.AddAttribute(8, "ChildContent", (RenderFragment)(options =>
			{
				// The blank first option shows while Section is still null. Choosing it sets
				// Section to an empty string rather than null.
				options.AddMarkupContent(0, "<option></option>");
				options.AddMarkupContent(1, "<option value=\"None\">None</option>");
				options.AddMarkupContent(2, "<option value=\"Booth\">Booth</option>");
				options.AddMarkupContent(3, "<option value=\"User\">User</option>");
				options.AddMarkupContent(4, "<option value=\"Program\">Program</option>");
				options.AddMarkupContent(5, "<option value=\"Form\">Form</option>");
			}));
			builder.CloseComponent();
			builder.OpenComponent<ValidationMessage<string>>(9);
			builder.AddAttribute(10, "For", (Expression<Func<string>>)(() => request.OnClick.Section));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseRegion();

			builder.OpenRegion(15);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-group");
			builder.OpenElement(2, "button");
			// When requesting is false, null joins as an empty string, so the class becomes just
			// the base classes followed by a trailing space.
			builder.AddAttribute(3, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
			builder.AddAttribute(4, "type", "submit");
			builder.AddContent(5, CMSLoc["Send"].Value);
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// Emits a label, the TInput component and its ValidationMessage inside one form-group div.
		/// TInput must accept or capture every attribute set here, or rendering throws.
		/// valueExpression is passed both as ValueExpression and as For, so field validation
		/// messages appear under the matching input.
		/// </summary>
		private void AddInputGroup<TInput, TValue>(RenderTreeBuilder builder, int sequence, string labelKey, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
			where TInput : IComponent
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-group");
			AddLabel(builder, 2, labelKey);
			builder.OpenComponent<TInput>(3);
			builder.AddAttribute(4, "class", InputCssClass);
			builder.AddAttribute(5, "type", "text");
			builder.AddAttribute(6, "autocomplete", "off");
			builder.AddAttribute(7, "Value", value);
			// Passing this as the receiver makes the component re-render after each setter runs,
			// so request and the inputs stay in step.
			builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
			builder.AddAttribute(9, "ValueExpression", valueExpression);
			builder.CloseComponent();
			builder.OpenComponent<ValidationMessage<TValue>>(10);
			builder.AddAttribute(11, "For", valueExpression);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// The text comes from NameLoc under labelKey. The same key is used both as the field's
		/// identifier in the form and as its resource key.
		/// </summary>
		private void AddLabel(RenderTreeBuilder builder, int sequence, string labelKey)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "label");
			builder.AddAttribute(1, "class", "font-size-h6 font-weight-bolder text-dark");
			builder.AddContent(2, NameLoc[labelKey].Value);
			builder.CloseElement();
			builder.CloseRegion();
		}

		private async Task SubmitForm()
		{
			// Set before the await, so the component's automatic re-render while AddAsync is
			// pending shows the pulsing button.
			requesting = true;

			var res = await _pushNotificationManager.AddAsync(request);
			if (res.Succeeded)
			{
				requesting = false;
				requestStatus = 1;
				// Passing false for forceLoad keeps navigation client-side, so this component is
				// disposed without a full page reload.
				_navigationManager.NavigateTo("/pushNotifications/", false);


			}
			else
			{
				requesting = false;

				requestStatus = 2;
				// The message is stored here; the alert appears when Blazor re-renders after the
				// handler finishes.
				requestFailedError = res.Title;
			}
		}
	}
}
