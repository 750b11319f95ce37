/*
 * Admin page that creates or edits a meeting time, picking the mode by whether the route supplies
 * Id. BuildRenderTree builds the markup by hand and wraps BuildFormContent in an EditForm bound to
 * the shared request object. Small helpers emit labels, number inputs, date pickers and validation
 * messages, each using a fixed block of sequence numbers. OnParametersSetAsync loads the record
 * through an AutoMapper profile in edit mode, or clears leftover data in create mode. SubmitForm
 * then calls edit, single add or automatic add on the meeting time manager, navigating to the list
 * on success or keeping the server's title for the error alert.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.MeetingTime;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Requests.Exhibition.MeetingTime;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.MeetingTime;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.MeetingTime
{
	/// <summary>
	/// Both routes map to this component: Id stays null on the create route and is filled from the
	/// int segment on the edit route, which switches every branch below.
	/// </summary>
	[Authorize]
	[Route("/meetingTime/create")]
	[Route("/meetingTime/edit/{Id:int}")]

	public class AddEdit : ComponentBase
	{
		#region injections

		[Inject] private IMeetingTimeManager _meetingTimeManager { get; set; }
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

		#endregion injections

		private const string InputCssClass = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";

		private const string LabelCssClass = "font-size-h6 font-weight-bolder text-dark";

		[Parameter] public int? Id { get; set; }

		/// <summary>
		/// Model shared by the EditForm and every input; loading replaces it as a whole, so the
		/// inputs re-render with the new values.
		/// </summary>
		MeetingTimeRequest request = new MeetingTimeRequest();

		/// <summary>
		/// True while SubmitForm awaits the server; it adds the btn-pulse class to the submit
		/// button.
		/// </summary>
		private bool requesting;

		/// <summary>
		/// 0 before any result, 1 after success, 2 after failure; only 2 changes the output, by
		/// showing the alert with requestFailedError.
		/// </summary>
		private int requestStatus;

		private string requestFailedError;

		private string uploadLink = "";

		private IMapper _mapper;

		/// <summary>
		/// 1 means a single meeting time and 2 means automatic generation; the select that sets it
		/// is rendered only in create mode.
		/// </summary>
		private int addType = 1;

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
			if (!Id.HasValue)
			{
				builder.AddContent(7, CMSLoc["CreateTitle"].Value);
			}
			else
			{
				builder.AddContent(8, CMSLoc["EditTitle"].Value);
			}
			builder.CloseElement();
			builder.AddMarkupContent(9, "\r\n\t");

			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "card-body");

			// The lambda ignores its EditContext argument and returns BuildFormContent as the
			// fragment, which renders with its own builder, so its sequence numbers start again at
			// 0.
			RenderFragment<EditContext> formContent = context => BuildFormContent;

			builder.OpenComponent<EditForm>(12);
			builder.AddAttribute(13, "Model", request);
			// EditForm invokes this only after DataAnnotationsValidator finds no errors, so
			// SubmitForm never sees an invalid model.
			builder.AddAttribute(14, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
			builder.AddAttribute(15, "ChildContent", formContent);
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();
		}

		private void BuildFormContent(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DataAnnotationsValidator>(0);
			builder.CloseComponent();
			builder.AddMarkupContent(1, "\r\n\r\n\t\t\t");

			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "form-group");
			// Each helper reserves a fixed range after its start number: AddLabel uses 4–6, so the
			// markup continues at 7. Keeping these numbers constant across renders is what
			// Blazor's diffing relies on.
			AddLabel(builder, 4, NameLoc["Price_Fa"]);
			builder.AddMarkupContent(7, "\r\n\t\t\t\t");
			// AddNumberInput uses 8–14; the setter lambda writes the typed value back into
			// request, and the expression ties validation to the same field.
			AddNumberInput(builder, 8, request.Price_Fa, value => request.Price_Fa = value, () => request.Price_Fa);
			builder.AddMarkupContent(15, "\r\n\t\t\t\t");
			AddValidationMessage(builder, 16, () => request.Price_Fa);
			builder.CloseElement();
			builder.AddMarkupContent(18, "\r\n\t\t\t");

			builder.OpenElement(19, "div");
			builder.AddAttribute(20, "class", "form-group");
			AddLabel(builder, 21, NameLoc["Price_En"]);
			builder.AddMarkupContent(24, "\r\n\t\t\t\t");
			AddNumberInput(builder, 25, request.Price_En, value => request.Price_En = value, () => request.Price_En);
			builder.AddMarkupContent(32, "\r\n\t\t\t\t");
			AddValidationMessage(builder, 33, () => request.Price_En);
			builder.CloseElement();
			builder.AddMarkupContent(35, "\r\n\t\t\t");

			builder.OpenElement(36, "div");
			builder.AddAttribute(37, "class", "form-group");
			AddLabel(builder, 38, NameLoc["Start"]);
			builder.AddMarkupContent(41, "\r\n\t\t\t\t");
			// The id string goes to the picker as its Id parameter; this call occupies 42–49, one
			// more than a number input because of that extra attribute.
			AddDateTimePicker(builder, 42, "start", request.Start, value => request.Start = value, () => request.Start);
			builder.AddMarkupContent(50, "\r\n\t\t\t\t");
			AddValidationMessage(builder, 51, () => request.Start);
			builder.CloseElement();
			builder.AddMarkupContent(53, "\r\n\t\t\t");

			builder.OpenElement(54, "div");
			builder.AddAttribute(55, "class", "form-group");
			AddLabel(builder, 56, NameLoc["End"]);
			builder.AddMarkupContent(59, "\r\n\t\t\t\t");
			AddDateTimePicker(builder, 60, "end", request.End, value => request.End = value, () => request.End);
			builder.AddMarkupContent(68, "\r\n\t\t\t\t");
			AddValidationMessage(builder, 69, () => request.End);
			builder.CloseElement();

			// Only in create mode can several meeting times be generated at once, so editing never
			// shows the mode selector.
			if (!Id.HasValue)
			{
				builder.OpenElement(71, "div");
				builder.AddAttribute(72, "class", "form-group");
				AddLabel(builder, 73, " روش ثبت زمان ها");
				builder.AddMarkupContent(76, "\r\n\t\t\t\t\t");

				builder.OpenElement(77, "select");
				builder.AddAttribute(78, "class", InputCssClass);
				builder.AddAttribute(79, "value", BindConverter.FormatValue(addType));
				// The binder parses the chosen option's "1" or "2" into addType, and the resulting
				// re-render shows or hides the minute inputs.
				builder.AddAttribute(80, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => addType = value, addType));
				// Marks value as the attribute that onchange updates, so the renderer keeps the
				// user's selection instead of overwriting it on re-render.
				builder.SetUpdatesAttributeName("value");

				builder.OpenElement(81, "option");
				builder.AddAttribute(82, "value", "1");
				builder.AddContent(83, "ثبت تکی");
				builder.CloseElement();
				builder.AddMarkupContent(84, "\r\n\t\t\t\t\t\t");
				builder.OpenElement(85, "option");
				builder.AddAttribute(86, "value", "2");
				builder.AddContent(87, "ثبت اتوماتیک");
				builder.CloseElement();

				builder.CloseElement();
				builder.CloseElement();

				// The duration and break inputs have no validation messages; SubmitForm treats an
				// empty one as a reason to fall back to single add.
				if (addType == 2)
				{
					builder.OpenElement(88, "div");
					builder.AddAttribute(89, "class", "form-group");
					AddLabel(builder, 90, " زمان جلسه به دقیقه");
					builder.AddMarkupContent(93, "\r\n\t\t\t\t\t\t");
					AddNumberInput(builder, 94, request.DurationMinutes, value => request.DurationMinutes = value, () => request.DurationMinutes);
					builder.CloseElement();

					builder.OpenElement(101, "div");
					builder.AddAttribute(102, "class", "form-group");
					AddLabel(builder, 103, " زمان بین جلسات به دقیقه");
					builder.AddMarkupContent(106, "\r\n\t\t\t\t\t\t");
					AddNumberInput(builder, 107, request.BreakMinutes, value => request.BreakMinutes = value, () => request.BreakMinutes);
					builder.CloseElement();
				}
			}

			// Sequence numbers jump to 114 so the button keeps the same numbers whether or not the
			// conditional block above was rendered.
			builder.OpenElement(114, "div");
			builder.AddAttribute(115, "class", "form-group");
			builder.OpenElement(116, "button");
			builder.AddAttribute(117, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
			builder.AddAttribute(118, "type", "submit");
			builder.AddContent(119, CMSLoc["Send"].Value);
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Emits a styled label using sequence, sequence + 1 and sequence + 2.
		/// </summary>
		private static void AddLabel(RenderTreeBuilder builder, int sequence, string text)
		{
			builder.OpenElement(sequence, "label");
			builder.AddAttribute(sequence + 1, "class", LabelCssClass);
			builder.AddContent(sequence + 2, text);
			builder.CloseElement();
		}

		/// <summary>
		/// Passes the Value, ValueChanged and ValueExpression trio that InputNumber needs for
		/// two-way binding, with the expression naming the field for the form's validation state;
		/// it uses seven numbers from sequence.
		/// </summary>
		private void AddNumberInput<TValue>(RenderTreeBuilder builder, int sequence, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
		{
			builder.OpenComponent<InputNumber<TValue>>(sequence);
			builder.AddAttribute(sequence + 1, "class", InputCssClass);
			builder.AddAttribute(sequence + 2, "type", "text");
			builder.AddAttribute(sequence + 3, "autocomplete", "off");
			builder.AddAttribute(sequence + 4, "Value", value);
			builder.AddAttribute(sequence + 5, "ValueChanged", EventCallback.Factory.Create(this, setValue));
			builder.AddAttribute(sequence + 6, "ValueExpression", valueExpression);
			builder.CloseComponent();
		}

		/// <summary>
		/// Same binding trio as AddNumberInput for a nullable DateTime, plus an Id, using eight
		/// numbers from sequence.
		/// </summary>
		private void AddDateTimePicker(RenderTreeBuilder builder, int sequence, string id, DateTime? value, Action<DateTime?> setValue, Expression<Func<DateTime?>> valueExpression)
		{
			builder.OpenComponent<DateTimePicker>(sequence);
			builder.AddAttribute(sequence + 1, "Id", id);
			builder.AddAttribute(sequence + 2, "class", InputCssClass);
			builder.AddAttribute(sequence + 3, "type", "text");
			builder.AddAttribute(sequence + 4, "autocomplete", "off");
			builder.AddAttribute(sequence + 5, "Value", value);
			builder.AddAttribute(sequence + 6, "ValueChanged", EventCallback.Factory.Create(this, setValue));
			builder.AddAttribute(sequence + 7, "ValueExpression", valueExpression);
			builder.CloseComponent();
		}

		/// <summary>
		/// Shows the errors the EditContext holds for the field the expression points at.
		/// </summary>
		private static void AddValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> field)
		{
			builder.OpenComponent<ValidationMessage<TValue>>(sequence);
			builder.AddAttribute(sequence + 1, "For", field);
			builder.CloseComponent();
		}

		/// <summary>
		/// Runs on every parameter change, including moves between the create and edit routes that
		/// reuse the same instance.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			if (Id.HasValue)
			{
				// The mapper is built only on the edit path, where it turns the fetched response
				// into an editable request.
				var config = new MapperConfiguration(c =>
				{
					c.AddProfile<Infrastructure.Mappings.MeetingTimeProfile>();
				});

				_mapper = config.CreateMapper();

				// Cleared before the fetch so values from a previously edited Id don't remain if
				// this load fails.
				request = new MeetingTimeRequest();
				var result = await _meetingTimeManager.GetByIdAsync(Id.Value);
				if (result.Succeeded)
				{
					// If the fetch fails, request stays as a new empty object and the server's
					// Title is shown above the form.
					request = _mapper.Map<MeetingTimeResponse, MeetingTimeRequest>(result.Data);
				}
				else
				{
					requestStatus = 2;
					requestFailedError = result.Title;
				}
			}
			else
			{
				// Only a request loaded by an earlier edit has a non-zero Id; resetting it stops
				// the create form from showing that record's data.
				if (request.Id != 0)
				{
					request = new MeetingTimeRequest();
					StateHasChanged();
				}
			}
		}
		private async Task SubmitForm()
		{
			// Every branch below sets this back to false once the call returns.
			requesting = true;
			if (Id.HasValue)
			{
				// The route Id is copied into the model so the server updates that record whatever
				// the form holds.
				request.Id = Id.Value;
				var result = await _meetingTimeManager.EditAsync(request);
				if (result.Succeeded)
				{
					requesting = false;
					requestStatus = 1;
					_navigationManager.NavigateTo("/meetingTimes/", forceLoad: false, replace: false);
				}
				else
				{
					requesting = false;
					requestStatus = 2;
					requestFailedError = result.Title;
				}
			}
			else
			{

				// Minutes become an "hh:mm:00" string: 90 gives a TimeSpan of 1 h 30 min and the
				// text "01:30:00", while 5 gives "00:05:00".
				if (request.BreakMinutes.HasValue)
				{
					var CutOffTime = new TimeSpan();
					CutOffTime = TimeSpan.FromMinutes(request.BreakMinutes.Value);
					request.Break = (CutOffTime.Hours < 10 ? "0" : "") + CutOffTime.Hours + ":" + (CutOffTime.Minutes < 10 ? "0" : "") + CutOffTime.Minutes + ":00";
				}



				// Duration goes through the same minutes-to-text conversion as Break.
				if (request.DurationMinutes.HasValue)
				{
					var CutOffTime = new TimeSpan();
					CutOffTime = TimeSpan.FromMinutes(request.DurationMinutes.Value);
					request.Duration = (CutOffTime.Hours < 10 ? "0" : "") + CutOffTime.Hours + ":" + (CutOffTime.Minutes < 10 ? "0" : "") + CutOffTime.Minutes + ":00";
				}

				// Automatic generation needs automatic mode and both strings set; otherwise, even
				// in automatic mode with an empty minute field, the request goes to single add.
				if (addType == 2 && request.Duration != null && request.Break != null)
				{
					var result = await _meetingTimeManager.AutoAddAsync(request);
					if (result.Succeeded)
					{
						requesting = false;
						requestStatus = 1;
						_navigationManager.NavigateTo("/meetingTimes/", forceLoad: false, replace: false);
					}
					else
					{
						requesting = false;
						requestStatus = 2;
						requestFailedError = result.Title;
					}
				}
				else
				{
					// Single add sends the request as entered, together with any Break or Duration
					// strings filled in above.
					var result = await _meetingTimeManager.AddAsync(request);
					if (result.Succeeded)
					{
						requesting = false;
						requestStatus = 1;
						_navigationManager.NavigateTo("/meetingTimes/", forceLoad: false, replace: false);
					}
					else
					{
						requesting = false;
						requestStatus = 2;
						requestFailedError = result.Title;
					}
				}
			}
		}
	}
}
