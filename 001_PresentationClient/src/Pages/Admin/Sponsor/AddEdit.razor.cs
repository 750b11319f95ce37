/*
 * Blazor page that creates a sponsor or edits an existing one, depending on whether the route
 * supplies an integer Id. Each time parameters are set, it loads the first 100 sponsor categories.
 * In edit mode it also fetches the sponsor and maps it into the bound SponsorRequest through an
 * AutoMapper profile. The render tree is built by hand: an error alert, then a card holding an
 * EditForm bound to request, with a logo upload, five text fields, a category select and a submit
 * button. On a valid submit it calls the sponsor manager's edit or add, and then either navigates
 * to the sponsor list or shows the failure title in the alert.
 */
namespace Presentation.Client.Pages.Admin.Sponsor
{
	using AutoMapper;
	using Microsoft.AspNetCore.Authorization;
	using Microsoft.AspNetCore.Components;
	using Microsoft.AspNetCore.Components.Forms;
	using Microsoft.AspNetCore.Components.Rendering;
	using Microsoft.JSInterop;
	using Presentation.Client.Components.FormInputs;
	using Presentation.Client.Infrastructure.Authentication;
	using Presentation.Client.Infrastructure.Managers.Booth;
	using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
	using Presentation.Client.Infrastructure.Managers.Form;
	using Presentation.Client.Infrastructure.Managers.Identity.Account;
	using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
	using Presentation.Client.Infrastructure.Managers.Identity.Roles;
	using Presentation.Client.Infrastructure.Managers.Identity.Users;
	using Presentation.Client.Infrastructure.Managers.Interceptors;
	using Presentation.Client.Infrastructure.Managers.Payment;
	using Presentation.Client.Infrastructure.Managers.Preferences;
	using Presentation.Client.Infrastructure.Managers.Sponsor;
	using Presentation.Client.Infrastructure.Managers.SponsorCategory;
	using global::Shared.Requests.Exhibition;
	using global::Shared.Requests.Exhibition.Sponsor;
	using global::Shared.Resources;
	using System;
	using System.Linq.Expressions;
	using System.Net.Http;
	using System.Net.Http.Json;
	using Microsoft.Extensions.Localization;
	using System.Threading.Tasks;
	using Blazored.LocalStorage;
	using global::Shared.Resources.Exhibition;
	using global::Shared.Wrapper;
	using IResult = global::Shared.Wrapper.IResult;
	using Presentation.Client.Infrastructure.Mappings;
	using global::Shared.Responses.Exhibition.Sponsor;
	using global::Shared.Responses.Exhibition.SponsorCategory;

	/// <summary>
	/// Both routes share this component: /sponsor/create leaves Id null, while /sponsor/edit/5 sets
	/// Id to 5, and that null check chooses create or edit throughout.
	/// </summary>
	[Authorize]
	[Route("/sponsor/create")]
	[Route("/sponsor/edit/{Id:int}")]
	public class AddEdit : ComponentBase
	{
		[Inject]
		private ISponsorCategoryManager _sponsorCategoryManager { get; set; }
		[Inject]
		private ISponsorManager _sponsorManager { get; set; }
		[Inject]
		private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
		[Inject]
		private IPaymentManager _paymentManager { get; set; }
		[Inject]
		private IBoothManager _boothManager { get; set; }
		[Inject]
		private IFormManager _formManager { get; set; }
		[Inject]
		private IUserManager _userManager { get; set; }
		[Inject]
		private IRoleManager _roleManager { get; set; }
		[Inject]
		private PreferenceManager _preferenceManager { get; set; }
		[Inject]
		private IHttpInterceptorManager _interceptor { get; set; }
		[Inject]
		private HttpClient _httpClient { get; set; }
		[Inject]
		private IAuthorizationService _authorizationService { get; set; }
		[Inject]
		private BlazorHeroStateProvider _stateProvider { get; set; }
		[Inject]
		private ILocalStorageService _localStorage { get; set; }
		[Inject]
		private NavigationManager _navigationManager { get; set; }
		[Inject]
		private IAccountManager _accountManager { get; set; }
		[Inject]
		private IAuthenticationManager _authenticationManager { get; set; }
		[Inject]
		private IStringLocalizer<MenuResource> MenuLoc { get; set; }
		[Inject]
		private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
		[Inject]
		private IStringLocalizer<BoothResource> BoothLoc { get; set; }
		[Inject]
		private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
		[Inject]
		private IStringLocalizer<CMSResource> CMSLoc { get; set; }
		[Parameter]
		public int? Id { get; set; }
		[Inject]
		private IJSRuntime JS { get; set; }
		/// <summary>
		/// True while a submit awaits the server; during that time the submit button gets the
		/// btn-pulse class.
		/// </summary>
		private bool requesting;
		/// <summary>
		/// 0 is set when parameters are set, 1 after a successful save and 2 after a failed one;
		/// only 2 changes what is rendered, by adding the alert.
		/// </summary>
		private int requestStatus;
		/// <summary>
		/// Filled from the failed result's Title and displayed only while requestStatus is 2.
		/// </summary>
		private string requestFailedError;
		/// <summary>
		/// The model bound to the EditForm and sent to the manager; loading replaces the whole
		/// object instead of changing its fields.
		/// </summary>
		private SponsorRequest request = new SponsorRequest();
		/// <summary>
		/// Starts empty so that RenderCategoryOptions can render before the first load finishes;
		/// the manager's Data then replaces it.
		/// </summary>
		private PaginatedList<SponsorCategoryResponse> categories = new();

		private string uploadLink = "";

		/// <summary>
		/// Built only on the edit path in OnParametersSetAsync.
		/// </summary>
		private IMapper _mapper;

		private const string LabelClass = "font-size-h6 font-weight-bolder text-dark";
		private const string InputClass = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";

		#region Layout

		/// <summary>
		/// Sequence numbers are fixed constants so that Blazor's diffing can match elements between
		/// renders; the alert keeps 0 to 2 even on renders where it is skipped.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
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
			builder.AddContent(7, Id.HasValue ? CMSLoc["EditTitle"].Value : CMSLoc["CreateTitle"].Value);
			builder.CloseElement();

			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "card-body");
			builder.OpenComponent<EditForm>(10);
			builder.AddAttribute(11, "Model", request);
			// SubmitForm runs only after DataAnnotationsValidator finds no rule broken on request.
			builder.AddAttribute(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
			// The EditContext argument is ignored, because the body reads and writes request
			// directly.
			builder.AddAttribute(13, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormBody));
			builder.CloseComponent();
			builder.CloseElement();

			builder.CloseElement();
		}

		private void RenderFormBody(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DataAnnotationsValidator>(0);
			builder.CloseComponent();

			// logo
			builder.OpenElement(1, "div");
			builder.AddAttribute(2, "class", "form-group  fv-plugins-icon-container");
			builder.OpenElement(3, "label");
			builder.AddAttribute(4, "class", LabelClass);
			// The asterisk is only visual; any real requirement comes from validation attributes
			// on request.Logo, which the ValidationMessage below displays.
			builder.AddMarkupContent(5, "<span class=\"text-danger\">*</span> ");
			builder.AddContent(6, BoothLoc["Logo"].Value);
			builder.CloseElement();
			builder.OpenComponent<InputFileUpload>(7);
			builder.AddAttribute(8, "ID", "Logo");
			builder.AddAttribute(9, "PermittedExtensions", ".png,.jpg");
			builder.AddAttribute(10, "Value", request.Logo);
			// The upload component reports its value as a string, which is stored in request.Logo.
			builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => request.Logo = value));
			builder.CloseComponent();
			builder.OpenComponent<ValidationMessage<string>>(12);
			builder.AddAttribute(13, "For", (Expression<Func<string>>)(() => request.Logo));
			builder.CloseComponent();
			builder.CloseElement();

			// Each field gets its own outer sequence, 20 to 24, because RenderTextField wraps its
			// output in a region whose inner numbering restarts at 0, so the repeated inner
			// numbers do not collide.
			RenderTextField(builder, 20, NameLoc["Name_Fa"].Value, request.Name_Fa, value => request.Name_Fa = value, () => request.Name_Fa);
			RenderTextField(builder, 21, NameLoc["Name_En"].Value, request.Name_En, value => request.Name_En = value, () => request.Name_En);
			RenderTextField(builder, 22, NameLoc["Description_Fa"].Value, request.Description_Fa, value => request.Description_Fa = value, () => request.Description_Fa);
			RenderTextField(builder, 23, NameLoc["Description_En"].Value, request.Description_En, value => request.Description_En = value, () => request.Description_En);
			RenderTextField(builder, 24, NameLoc["Link"].Value, request.Link, value => request.Link = value, () => request.Link);

			// category
			builder.OpenElement(30, "div");
			builder.AddAttribute(31, "class", "form-group");
			builder.OpenElement(32, "label");
			builder.AddAttribute(33, "class", LabelClass);
			builder.AddContent(34, NameLoc["CategoryId"].Value);
			builder.CloseElement();
			builder.OpenComponent<InputSelect<int>>(35);
			builder.AddAttribute(36, "class", InputClass);
			builder.AddAttribute(37, "Value", request.CategoryId);
			builder.AddAttribute(38, "ValueChanged", EventCallback.Factory.Create<int>(this, value => request.CategoryId = value));
			// ValueExpression tells the EditContext which field this select edits, so validation
			// messages for CategoryId attach to it.
			builder.AddAttribute(39, "ValueExpression", (Expression<Func<int>>)(() => request.CategoryId));
			// The options are rebuilt on every render from the current categories, so a later load
			// shows up without extra wiring.
			builder.AddAttribute(40, "ChildContent", (RenderFragment)RenderCategoryOptions);
			builder.CloseComponent();
			builder.OpenComponent<ValidationMessage<int>>(41);
			builder.AddAttribute(42, "For", (Expression<Func<int>>)(() => request.CategoryId));
			builder.CloseComponent();
			builder.CloseElement();

			// submit
			builder.OpenElement(50, "div");
			builder.AddAttribute(51, "class", "form-group");
			builder.OpenElement(52, "button");
			// When not requesting, null is concatenated, leaving just the base classes plus a
			// trailing space.
			builder.AddAttribute(53, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
			builder.AddAttribute(54, "type", "submit");
			builder.AddContent(55, CMSLoc["Send"].Value);
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Renders one labelled InputText with its validation message. The same valueExpression
		/// goes to both the input and the ValidationMessage, so messages reported for the field
		/// appear under it.
		/// </summary>
		private void RenderTextField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-group");
			builder.OpenElement(2, "label");
			builder.AddAttribute(3, "class", LabelClass);
			builder.AddContent(4, label);
			builder.CloseElement();
			builder.OpenComponent<InputText>(5);
			builder.AddAttribute(6, "class", InputClass);
			builder.AddAttribute(7, "type", "text");
			builder.AddAttribute(8, "autocomplete", "off");
			builder.AddAttribute(9, "Value", value);
			builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
			builder.AddAttribute(11, "ValueExpression", valueExpression);
			builder.CloseComponent();
			builder.OpenComponent<ValidationMessage<string>>(12);
			builder.AddAttribute(13, "For", valueExpression);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseRegion();
		}

		private void RenderCategoryOptions(RenderTreeBuilder builder)
		{
			// A blank option leads the list; a new request's CategoryId is the int default of 0
			// unless a category has that Id.
			builder.AddMarkupContent(0, "<option></option>");
			if (categories.Items != null)
			{
				foreach (var category in categories.Items)
				{
					builder.OpenElement(1, "option");
					// The option value is the category Id and the visible text is its Name_Fa; the
					// same sequence numbers repeat on each loop pass.
					builder.AddAttribute(2, "value", category.Id);
					builder.AddContent(3, category.Name_Fa);
					builder.CloseElement();
				}
			}
		}

		#endregion

		#region Init

		/// <summary>
		/// Runs on first load and again when route parameters change, for example when going from
		/// /sponsor/edit/3 to /sponsor/create reuses this instance.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			requestStatus = 0;
			// Only page 1 with size 100 is requested, so at most 100 categories are offered.
			categories = (await _sponsorCategoryManager.GetAllAsync(1, 100)).Data;
			if (Id.HasValue)//edit
			{
				_mapper = new MapperConfiguration(c => { c.AddProfile<SponsorProfile>(); }).CreateMapper();
				// Reset before the fetch so that a failed lookup leaves a blank form instead of
				// the previous sponsor's values.
				request = new SponsorRequest();
				IResult<SponsorResponse> resp = await _sponsorManager.GetByIdAsync(Id.Value);
				// On failure the form simply stays empty and no error is shown.
				if (resp.Succeeded)
					request = _mapper.Map<SponsorRequest>(resp.Data);

			}
			else
			{
				// In create mode a nonzero request.Id means the component still holds a sponsor
				// loaded for editing, so it is swapped for a blank request.
				if (request.Id != 0)
				{
					request = new SponsorRequest();
					StateHasChanged();

				}
			}
		}

		#endregion

		#region Save OR EDIT

		private async Task SubmitForm()
		{
			requesting = true;
			if (Id.HasValue)//edit
			{
				// The route Id overwrites whatever request.Id holds, so the edit always targets
				// the sponsor in the URL.
				request.Id = Id.Value;
				var result = await _sponsorManager.EditAsync(request);
				if (result.Succeeded)
				{
					requesting = false;
					requestStatus = 1;
					// On success the page navigates away, so requestStatus 1 is never visible.
					_navigationManager.NavigateTo("/sponsors/");
				}
				else
				{
					requesting = false;
					requestStatus = 2;
					// On failure the user stays on the page with the entered values kept, and the
					// alert shows the result Title.
					requestFailedError = result.Title;

				}
			}
			else
			{

				// The create path sends the request as bound, without setting its Id.
				var result = await _sponsorManager.AddAsync(request);
				if (result.Succeeded)
				{
					requesting = false;
					requestStatus = 1;
					_navigationManager.NavigateTo("/sponsors/");
				}
				else
				{
					requesting = false;
					requestStatus = 2;
					requestFailedError = result.Title;
				}
			}

		}

		#endregion


	}
}
