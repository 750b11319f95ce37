/*
 * Renders an admin form that creates a discount code or edits an existing one, chosen by whether
 * the route supplies an Id. OnParametersSetAsync first loads up to 100 booth types, tickets and
 * ticket groups to fill the selects, and on the edit route maps the stored record into the
 * request. Each select binds to an int field where 0 means no choice, and SubmitForm turns those
 * fields into the nullable ones that are sent. BuildRenderTree builds the page by hand, with small
 * helpers that each draw one labelled input with its validation message. A successful add or edit
 * returns to the list page, and a failure shows the server's title in an alert.
 */
namespace Presentation.Client.Pages.Admin.DiscountCode;

using System.Linq.Expressions;
using AutoMapper;
using Blazored.LocalStorage;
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
using Presentation.Client.Infrastructure.Mappings;
using global::Shared.Requests.Exhibition.DiscountCode;
using global::Shared.Resources;
using global::Shared.Resources.Exhibition;
using global::Shared.Responses.Exhibition.Booth;
using global::Shared.Responses.Exhibition.DiscountCode;
using global::Shared.Responses.Exhibition.TicketGroup;
using global::Shared.Wrapper;

[Authorize]
[Route("/discountCode/create")]
[Route("/discountCode/edit/{Id:int}")]
public class AddEdit : ComponentBase
{
	/// <summary>
	/// CSS classes shared by every label and input that the field helpers render.
	/// </summary>
	private const string LabelClass = "font-size-h6 font-weight-bolder text-dark";
	private const string InputClass = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";

	/// <summary>
	/// The form model. The edit route replaces it with the mapped record, and the create route
	/// resets it to a new empty request.
	/// </summary>
	private DiscountCodeRequest request = new();
	[Inject] private ITicketGroupManager _ticketGroupManager { get; set; }
	[Inject] private ITicketManager _ticketManager { get; set; }
	[Inject] private IDiscountCodeManager _discountCodeManager { get; set; }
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
	/// Built only on the edit route, just before the record is mapped.
	/// </summary>
	private IMapper _mapper;
	private string requestFailedError;
	private bool requesting;
	/// <summary>
	/// 0 before any result, 1 after a successful save, 2 after a failed load or save, which makes
	/// BuildRenderTree show requestFailedError in an alert.
	/// </summary>
	private int requestStatus;
	private string uploadLink = "";
	private PaginatedList<BoothTypeResponse> boothTypes = new();
	/// <summary>
	/// Rent options of the selected booth type, rebuilt whenever the booth type changes or an
	/// edited record is loaded.
	/// </summary>
	private List<BoothRentOptionResponse> options = new();
	private PaginatedList<TicketGroupResponse> ticketGroups = new();
	private PaginatedList<global::Shared.Responses.Exhibition.Ticket.TicketResponse> tickets = new();
	[Parameter] public int? Id { get; set; }

	/// <summary>
	/// Picks Persian or English titles in the option lists from the localized "Lan" value.
	/// </summary>
	private bool IsPersian => CMSLoc["Lan"].Value == "fa";

	#region Overrides

	/// <summary>
	/// Booth types are loaded before the record is mapped, because the rent option list for an
	/// edited record is looked up among them. Only the first page of 100 items is requested for
	/// each list, so items beyond it never appear as choices.
	/// </summary>
	protected override async Task OnParametersSetAsync()
	{
		var types = await _boothManager.GetBoothTypesAsync(1, 100);
		if (types.Succeeded && types.Data != null)
			boothTypes = types.Data;
		var ticketgroups = await _ticketGroupManager.GetAllAsync(1, 100);
		if (ticketgroups.Succeeded)
			if (ticketgroups.Data != null)
				ticketGroups = ticketgroups.Data;
		var t = await _ticketManager.GetAllAsync(1, 100);
		if (t.Succeeded)
			tickets = t.Data;
		if (Id.HasValue) // if id has value
		{
			// The profile maps DiscountCodeResponse to DiscountCodeRequest. The nullable ids are
			// then copied by hand into the int fields the selects bind to.
			_mapper = new MapperConfiguration(c => { c.AddProfile<DiscountCodeProfile>(); }).CreateMapper();
			request = new DiscountCodeRequest();
			var response = await _discountCodeManager.GetByIdAsync(Id.Value); // get discountcode response with id because we are in add/edit pages
			if (response.Succeeded) // if success
			{
				request = _mapper.Map<DiscountCodeResponse, DiscountCodeRequest>(response.Data); // mapping response to request for view
				if (response.Data.MustHaveBoothTypeId.HasValue)
					{
						request.MustHaveBoothTypeIdNotNull = response.Data.MustHaveBoothTypeId.Value;
					}
					if (response.Data.MustHaveTicketId.HasValue)
					{
						request.MustHaveTicketIdNotNull = response.Data.MustHaveTicketId.Value;
					}
					if (response.Data.MustHaveTicketGroupId.HasValue)
					{
						request.MustHaveTicketGroupIdNotNull = response.Data.MustHaveTicketGroupId.Value;
					}
				if (response.Data.MustHaveRentOptionId.HasValue)
				{
					// Needs MustHaveBoothTypeIdNotNull to be set first. For example, a record with
					// booth type 5 gets the Options of the booth type whose Id is 5, or an empty
					// list if that type is not among the loaded items.
					options = boothTypes.Items?.Where(r => r.Id == request.MustHaveBoothTypeIdNotNull).FirstOrDefault()?.Options?.ToList() ?? new();
					request.MustHaveRentOptionIdNotNull = response.Data.MustHaveRentOptionId.Value;
				}
			}
			else
			{
				// The form still renders below the alert, with the empty request created above.
				requestStatus = 2;
				requestFailedError = response.Title;
			}
		}
		else
		{
			// A nonzero Id on the create route means the request still holds a record from an
			// earlier edit. It is replaced so that the form starts empty.
			if (request.Id != 0)
			{
				request = new DiscountCodeRequest();
				StateHasChanged();
			}
		}
	}

	/// <summary>
	/// Bound to the booth type select. The rent option is reset to 0 because an option picked for
	/// the previous booth type may not belong to the new one. This runs only from the select, which
	/// is rendered only when boothTypes.Items is not null.
	/// </summary>
	public void ChangeBoothType(int value)
	{
		request.MustHaveBoothTypeIdNotNull = value;
		request.MustHaveRentOptionIdNotNull = 0;
		options =  boothTypes.Items.Where(r => r.Id == request.MustHaveBoothTypeIdNotNull).FirstOrDefault()?.Options?.ToList() ?? new();
	}
	public void ChangeOption(int value)
	{
		request.MustHaveRentOptionIdNotNull = value;
	}

	/// <summary>
	/// The first render also passes through here, but the check does nothing while the request is
	/// new or an Id is present.
	/// </summary>
	protected override void OnAfterRender(bool firstRender)
	{
		// This repeats the create-route reset of OnParametersSetAsync after each render, and
		// StateHasChanged redraws the form with the empty request.
		if (!Id.HasValue)
			if (request.Id != 0)
			{
				request = new DiscountCodeRequest();
				StateHasChanged();
			}
	}

	#endregion

	#region Rendering

	/// <summary>
	/// Sequence numbers here are fixed per source position, so the diff can match elements between
	/// renders. The alert uses 0 to 2 only when it is shown.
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
		// The EditContext argument is ignored, and the same method renders the form body each
		// time.
		RenderFragment<EditContext> formContent = context => BuildFormContent;
		builder.OpenComponent<EditForm>(10);
		builder.AddAttribute(11, "Model", request);
		// Runs only after DataAnnotationsValidator finds no errors on the request.
		builder.AddAttribute(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
		builder.AddAttribute(13, "ChildContent", formContent);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Each field helper opens its own region, so the small sequence number passed in is the only
	/// one that must be unique at this level.
	/// </summary>
	private void BuildFormContent(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DataAnnotationsValidator>(0);
		builder.CloseComponent();

		AddTextField(builder, 1, NameLoc["Name_Fa"], request.Name_Fa, value => request.Name_Fa = value, () => request.Name_Fa);
		AddTextField(builder, 2, NameLoc["Name_En"], request.Name_En, value => request.Name_En = value, () => request.Name_En);
		// The code can be entered only while the request has Id 0. A record loaded with a nonzero
		// Id hides the field, so the code is not changed on edit.
		if (request.Id == 0)
			AddTextField(builder, 3, BoothLoc["Code"], request.Code, value => request.Code = value, () => request.Code);

		// MustHaveCategory is bound as a string, and CategoryOptions supplies its fixed values.
		AddSelectField(builder, 4, BoothLoc["MustHaveCategory"], request.MustHaveCategory, value => request.MustHaveCategory = value,
			() => request.MustHaveCategory, () => request.MustHaveCategory, CategoryOptions);

		AddNumberField(builder, 5, BoothLoc["Percent"], request.Percent, value => request.Percent = value, () => request.Percent);
		AddNumberField(builder, 6, BoothLoc["TotalCapacity"], request.TotalCapacity, value => request.TotalCapacity = value, () => request.TotalCapacity);

		// Each list's select appears only if its load returned items. Otherwise the field is left
		// out of the form.
		if (boothTypes.Items != null)
			AddSelectField(builder, 7, BoothLoc["MustHaveBoothTypeId"], request.MustHaveBoothTypeIdNotNull, ChangeBoothType,
				() => request.MustHaveBoothTypeIdNotNull, () => request.MustHaveBoothTypeId, BoothTypeOptions);

		if (tickets.Items != null)
			AddSelectField(builder, 8, NameLoc["MustHaveTicketId"], request.MustHaveTicketIdNotNull, value => request.MustHaveTicketIdNotNull = value,
				() => request.MustHaveTicketIdNotNull, () => request.MustHaveTicketId, TicketOptions);

		if (ticketGroups.Items != null)
			AddSelectField(builder, 9, NameLoc["MustHaveTicketGroupId"], request.MustHaveTicketGroupIdNotNull, value => request.MustHaveTicketGroupIdNotNull = value,
				() => request.MustHaveTicketGroupIdNotNull, () => request.MustHaveTicketGroupId, TicketGroupOptions);

		// A lifted comparison of the nullable field against 0 is true when the field is null, so
		// the select is then drawn as well. It is left out only when the field holds 0.
		if (request.MustHaveRentOptionId != 0 && boothTypes.Items != null)
			AddSelectField(builder, 10, BoothLoc["RentOptionId"], request.MustHaveRentOptionIdNotNull, ChangeOption,
				() => request.MustHaveRentOptionIdNotNull, () => request.MustHaveRentOptionId, RentOptionOptions);

		AddNumberField(builder, 11, BoothLoc["MustHaveUserId"], request.MustHaveUserId, value => request.MustHaveUserId = value, () => request.MustHaveUserId);

		builder.OpenElement(12, "div");
		builder.AddAttribute(13, "class", "form-group");
		builder.OpenElement(14, "button");
		// While a save is in flight the button gets the btn-pulse class. A null leaves just the
		// base classes with a trailing space.
		builder.AddAttribute(15, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
		builder.AddAttribute(16, "type", "submit");
		builder.AddContent(17, CMSLoc["Send"].Value);
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// The region lets every field reuse sequence numbers 0 to 13. The expression drives both
	/// two-way binding and the ValidationMessage that follows.
	/// </summary>
	private void AddTextField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> onChange, Expression<Func<string>> expression)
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
		builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create(this, onChange));
		builder.AddAttribute(11, "ValueExpression", expression);
		builder.CloseComponent();
		builder.OpenComponent<ValidationMessage<string>>(12);
		builder.AddAttribute(13, "For", expression);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseRegion();
	}

	/// <summary>
	/// Same layout as AddTextField, using InputNumber&lt;TValue&gt;, so it works for any numeric
	/// property such as Percent or the nullable MustHaveUserId.
	/// </summary>
	private void AddNumberField<TValue>(RenderTreeBuilder builder, int sequence, string label, TValue value, Action<TValue> onChange, Expression<Func<TValue>> expression)
	{
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "form-group");
		builder.OpenElement(2, "label");
		builder.AddAttribute(3, "class", LabelClass);
		builder.AddContent(4, label);
		builder.CloseElement();
		builder.OpenComponent<InputNumber<TValue>>(5);
		builder.AddAttribute(6, "class", InputClass);
		builder.AddAttribute(7, "type", "text");
		builder.AddAttribute(8, "autocomplete", "off");
		builder.AddAttribute(9, "Value", value);
		builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create(this, onChange));
		builder.AddAttribute(11, "ValueExpression", expression);
		builder.CloseComponent();
		builder.OpenComponent<ValidationMessage<TValue>>(12);
		builder.AddAttribute(13, "For", expression);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseRegion();
	}

	/// <summary>
	/// TValidation may differ from TValue. The select binds the int NotNull field, while the
	/// validation message points at the nullable property that carries the data annotations.
	/// </summary>
	private void AddSelectField<TValue, TValidation>(RenderTreeBuilder builder, int sequence, string label, TValue value, Action<TValue> onChange,
		Expression<Func<TValue>> expression, Expression<Func<TValidation>> validationFor, RenderFragment optionsContent)
	{
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "form-group");
		builder.OpenElement(2, "label");
		builder.AddAttribute(3, "class", LabelClass);
		builder.AddContent(4, label);
		builder.CloseElement();
		builder.OpenComponent<InputSelect<TValue>>(5);
		builder.AddAttribute(6, "class", InputClass);
		builder.AddAttribute(7, "Value", value);
		builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create(this, onChange));
		builder.AddAttribute(9, "ValueExpression", expression);
		builder.AddAttribute(10, "ChildContent", optionsContent);
		builder.CloseComponent();
		builder.OpenComponent<ValidationMessage<TValidation>>(11);
		builder.AddAttribute(12, "For", validationFor);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseRegion();
	}

	/// <summary>
	/// Static markup. Each value is the string stored in MustHaveCategory when that option is
	/// picked.
	/// </summary>
	private void CategoryOptions(RenderTreeBuilder builder)
	{
		// This option has an empty value, so choosing it leaves the category empty.
		builder.AddMarkupContent(0, "<option value=\"\"> بدون انتخاب</option>");
		builder.AddMarkupContent(1, "<option Value=\"BOOTH\"> ثبت نام غرفه</option>");
		builder.AddMarkupContent(2, "<option Value=\"TICKET\"> ثبت نام بلیت</option>");
		builder.AddMarkupContent(3, "<option Value=\"TICKET_AND_TICKET_GROUP\"> ثبت نام بلیت و گروه بلیت</option>");
		builder.AddMarkupContent(4, "<option Value=\"TICKET_GROUP\"> گروه بلیت</option>");
		builder.AddMarkupContent(5, "<option Value=\"SNACK\"> خوراکی</option>");
		builder.AddMarkupContent(6, "<option Value=\"EXTRA_EXHIBITOR\"> غرفه دار اضافه</option>");
		builder.AddMarkupContent(7, "<option Value=\"MEETING\">جلسه</option>");
		builder.AddMarkupContent(8, "<option Value=\"SECURE_FILE\">فایل کتاب</option>");
	}

	/// <summary>
	/// The blank option with value 0 is the no-choice entry that SubmitForm turns into null. The
	/// sequence numbers repeat for each item in the loop.
	/// </summary>
	private void BoothTypeOptions(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<option value=\"0\"></option>");
		foreach (var boothType in boothTypes.Items)
		{
			builder.OpenElement(1, "option");
			builder.AddAttribute(2, "value", boothType.Id);
			builder.AddContent(3, IsPersian ? boothType.Title_Fa : boothType.Title_En);
			builder.CloseElement();
		}
	}

	/// <summary>
	/// Same pattern as BoothTypeOptions, listing tickets by id with the localized name.
	/// </summary>
	private void TicketOptions(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<option value=\"0\"></option>");
		foreach (var ticket in tickets.Items)
		{
			builder.OpenElement(1, "option");
			builder.AddAttribute(2, "value", ticket.Id);
			builder.AddContent(3, IsPersian ? ticket.Name_Fa : ticket.Name_En);
			builder.CloseElement();
		}
	}

	/// <summary>
	/// Same pattern, for ticket groups.
	/// </summary>
	private void TicketGroupOptions(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<option value=\"0\"></option>");
		foreach (var ticketGroup in ticketGroups.Items)
		{
			builder.OpenElement(1, "option");
			builder.AddAttribute(2, "value", ticketGroup.Id);
			builder.AddContent(3, IsPersian ? ticketGroup.Name_Fa : ticketGroup.Name_En);
			builder.CloseElement();
		}
	}

	/// <summary>
	/// Option 0 means no rent option. The id attributes follow the pattern "option" plus the
	/// option's Id, for example option12.
	/// </summary>
	private void RentOptionOptions(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "option");
		builder.AddAttribute(1, "Value", "0");
		builder.AddAttribute(2, "id", "option0");
		builder.AddContent(3, " بدون انتخاب");
		builder.CloseElement();
		foreach (var rentOption in options)
		{
			builder.OpenElement(4, "option");
			builder.AddAttribute(5, "value", rentOption.Id);
			builder.AddAttribute(6, "id", "option" + rentOption.Id.ToString());
			builder.AddContent(7, IsPersian ? rentOption.Name_Fa : rentOption.Name_En);
			builder.CloseElement();
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// The edit and add branches differ only in the call made and in setting request.Id from the
	/// route.
	/// </summary>
	private async Task SubmitForm()
	{
		// Each select is bound to an int field where 0 means no choice. Only a nonzero pick is
		// copied into the nullable field that is sent. A 0 clears the nullable field, so no
		// requirement is sent.
		if (request.MustHaveBoothTypeIdNotNull != 0)
		{
			request.MustHaveBoothTypeId = request.MustHaveBoothTypeIdNotNull;
		}
		else
			request.MustHaveBoothTypeId = null;
		if (request.MustHaveRentOptionIdNotNull != 0)
		{
			request.MustHaveRentOptionId = request.MustHaveRentOptionIdNotNull;
		}
		else
			request.MustHaveRentOptionId = null;
		if (request.MustHaveTicketIdNotNull != 0)
		{
			request.MustHaveTicketId = request.MustHaveTicketIdNotNull;
		}
		else
			request.MustHaveTicketId = null;
		if (request.MustHaveTicketGroupIdNotNull != 0)
		{
			request.MustHaveTicketGroupId = request.MustHaveTicketGroupIdNotNull;
		}
		else
			request.MustHaveTicketGroupId = null;
		// Blazor re-renders after the handler first yields at the await, so the pulsing button
		// shows while the call is pending.
		requesting = true;
		if (Id.HasValue)
		{
			// The route Id is taken over the mapped value, so the record at this URL is the one
			// edited.
			request.Id = Id.Value;
			var response = await _discountCodeManager.EditAsync(request); // edit record
			if (response.Succeeded) // if success
			{
				requesting = false;
				requestStatus = 1;
				// Leaves the form after saving. The requestStatus set above is not seen on this
				// page once it navigates.
				_navigationManager.NavigateTo("/discountCodes/", false);
			}
			else // if fail
			{
				requesting = false;
				requestStatus = 2;
				requestFailedError = response.Title;
			}
		}
		else
		{
			// On the create route request.Id stays 0, as reset in OnParametersSetAsync.
			var response = await _discountCodeManager.AddAsync(request); // send new discount code information to server
			if (response.Succeeded)
			{
				requesting = false;
				requestStatus = 1;
				_navigationManager.NavigateTo("/discountCodes/", false);
			}
			else
			{
				requesting = false;
				// The request keeps the user's input, so the form can be corrected and submitted
				// again.
				requestStatus = 2;
				requestFailedError = response.Title;
			}
		}
	}

	#endregion
}
