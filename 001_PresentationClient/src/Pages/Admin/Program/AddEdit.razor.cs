/*
 * Admin page for creating a program, or for editing one picked by the route Id, together with a
 * growing list of sub-programs. Each time parameters are set, it loads speakers, executives,
 * locations and tickets for the pickers. When Id is present it also fetches the program, rebuilds
 * its nested programs as SubProgramResponse items holding speaker ids, and maps the result into
 * the ProgramRequest that is the form model. The markup is built by hand in BuildRenderTree
 * through region-scoped helpers for text, date and select groups. Submitting calls EditAsync when
 * Id is set, or AddAsync otherwise, and requesting, requestStatus and requestFailedError carry the
 * outcome back into the next render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Helpers;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Program;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Executive;
using Shared.Responses.Exhibition.Location;
using Shared.Responses.Exhibition.Program;
using Shared.Responses.Exhibition.Speaker;
using Shared.Responses.Exhibition.Ticket;
using Shared.Wrapper;
using IExecutiveManager = Presentation.Client.Infrastructure.Managers.Form.IExecutiveManager;
using IProgramManager = Presentation.Client.Infrastructure.Managers.Form.IProgramManager;
using ISpeakerManager = Presentation.Client.Infrastructure.Managers.Form.ISpeakerManager;

namespace Presentation.Client.Pages.Admin.Program
{
    [Authorize]
	[Route("/program/create")]
	[Route("/program/edit/{Id:int}")]
	public class AddEdit : ComponentBase
	{
		/// <summary>
		/// Shared by every text input, date picker and select that the group helpers render.
		/// </summary>
		private const string InputCss = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";
		/// <summary>
		/// Used only by RenderLabel, so every field label looks the same.
		/// </summary>
		private const string LabelCss = "font-size-h6 font-weight-bolder text-dark";

		[Parameter] public int? Id { get; set; }

		[Inject] private Infrastructure.Managers.Form.ITicketManager _ticketManager { get; set; }
		[Inject] private Infrastructure.Managers.Location.ILocationManager _locationManager { get; set; }
		[Inject] private IExecutiveManager _executiveManager { get; set; }
		[Inject] private ISpeakerManager _speakerManager { get; set; }
		[Inject] private IProgramManager _programManager { get; set; }
		[Inject] private Infrastructure.Managers.BootcampRegistration.IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
		[Inject] private Infrastructure.Managers.Payment.IPaymentManager _paymentManager { get; set; }
		[Inject] private Infrastructure.Managers.Booth.IBoothManager _boothManager { get; set; }
		[Inject] private Infrastructure.Managers.Form.IFormManager _formManager { get; set; }
		[Inject] private Infrastructure.Managers.Identity.Users.IUserManager _userManager { get; set; }
		[Inject] private Infrastructure.Managers.Identity.Roles.IRoleManager _roleManager { get; set; }
		[Inject] private Infrastructure.Managers.Preferences.PreferenceManager _preferenceManager { get; set; }
		[Inject] private Infrastructure.Managers.Interceptors.IHttpInterceptorManager _interceptor { get; set; }
		[Inject] private System.Net.Http.HttpClient _httpClient { get; set; }
		[Inject] private IAuthorizationService _authorizationService { get; set; }
		[Inject] private Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }
		[Inject] private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }



		[Inject] private Microsoft.AspNetCore.Components.NavigationManager _navigationManager { get; set; }

		[Inject] private Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }
		[Inject] private Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }

		[Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
		[Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
		[Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
		[Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
		[Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
		[Inject] private IJSRuntime JS { get; set; }

		/// <summary>
		/// True while a save call is in flight; the submit button reads it to add its pulse class.
		/// </summary>
		bool requesting = false;
		/// <summary>
		/// 0 before any save, 1 after a successful save, 2 after a failed load or save; only 2
		/// changes the markup, by showing the error alert.
		/// </summary>
		int requestStatus = 0;
		/// <summary>
		/// Holds the Title of the failed response, which the alert renders as text.
		/// </summary>
		string requestFailedError = null;

		/// <summary>
		/// Built only on the edit path, right before the loaded program is mapped; the create path
		/// never touches it.
		/// </summary>
		private IMapper _mapper;

		/// <summary>
		/// The form model bound to EditForm; it is replaced wholesale on load and reset, and
		/// EditForm then receives a new Model.
		/// </summary>
		private ProgramRequest request = new ProgramRequest();
		/// <summary>
		/// The lists start as empty objects so rendering never dereferences a null list, but their
		/// Items are still checked before a picker is drawn.
		/// </summary>
		private PaginatedList<SpeakerResponse> speakers = new PaginatedList<SpeakerResponse>();
		private PaginatedList<ExecutiveResponse> executives = new PaginatedList<ExecutiveResponse>();
		private PaginatedList<LocationResponse> locations = new PaginatedList<LocationResponse>();
		private PaginatedList<TicketResponse> tickets = new PaginatedList<TicketResponse>();


		/// <summary>
		/// Runs on first load and again whenever the route parameters change, including a move
		/// between the edit and create routes on the same instance.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			// Only the first page is requested, so at most 1000 speakers are offered; the other
			// lists below are capped at 100 the same way.
			var speakersResponse = await _speakerManager.GetAllAsync(1, 1000, null);
			// On failure the empty default stays in place, and the related picker is skipped if
			// its Items is null.
			if (speakersResponse.Succeeded)
			{
				speakers = speakersResponse.Data;
			}

			var executivesResponse = await _executiveManager.GetAllAsync(1, 100);
			if (executivesResponse.Succeeded)
			{
				executives = executivesResponse.Data;
			}

			var locationsResponse = await _locationManager.GetAllAsync(1, 100);
			if (locationsResponse.Succeeded)
			{
				locations = locationsResponse.Data;
			}

			var ticketsResponse = await _ticketManager.GetAllAsync(1, 100);
			if (ticketsResponse.Succeeded)
			{
				tickets = ticketsResponse.Data;
			}

			if (Id.HasValue)
			{
				// The mapper is created only here, so only the edit path below can use it.
				_mapper = new MapperConfiguration(c =>
				{
					c.AddProfile<ProgramProfile>();
				}).CreateMapper();


				// Clearing the model first keeps a failed fetch from leaving the previous record
				// in the form.
				request = new ProgramRequest();
				var getProgramResponse = await _programManager.GetByIdAsync(Id.Value);
				if (getProgramResponse.Succeeded)
				{
					// A fresh list is filled from Programs so the nested items reach the mapping
					// with speakers reduced to ids.
					getProgramResponse.Data.SubPrograms = new List<SubProgramResponse>();

					foreach (var pr in getProgramResponse.Data.Programs)
					{		
						var s =new SubProgramResponse();
						s.Id = pr.Id;
						s.Name_Fa = pr.Name_Fa;
						s.Name_En = pr.Name_En;
						s.Description_Fa = pr.Description_Fa;
						s.Description_En = pr.Description_En;
						s.WillBeHeld= pr.WillBeHeld;
						s.LikePolicy = pr.LikePolicy;
						s.StartDate= pr.StartDate;
						s.EndDate= pr.EndDate;
						// For example, Speakers with ids 4 and 9 become the list [4, 9]; a null or
						// empty Speakers leaves s.Speakers at its default.
						if (pr.Speakers != null && pr.Speakers.Any())
						{
							s.Speakers = pr.Speakers.Select(speaker => speaker.Id).ToList();
						}
						getProgramResponse.Data.SubPrograms.Add(s);
					}
					// The SubPrograms built above reach the request through this mapping, as
					// ProgramProfile defines it.
					request = _mapper.Map<ProgramResponse, ProgramRequest>(getProgramResponse.Data);

					// The response Name fields are copied by hand into the FullName fields that
					// the form binds to.
					request.FullName_Fa = getProgramResponse.Data.Name_Fa;
					request.FullName_En = getProgramResponse.Data.Name_En;

					// With no Executor, ExecutiveId keeps the value the mapping gave it.
					if (getProgramResponse.Data.Executor != null)
					{
						request.ExecutiveId = getProgramResponse.Data.Executor.Id;
					}
				}
				else
				{
					// The request stays a blank ProgramRequest, and the alert shows the response
					// Title.
					requestStatus = 2;
					requestFailedError = getProgramResponse.Title;
				}
			}
			else
			{
				// Create route: a nonzero Id means the model still holds a record from an earlier
				// edit visit on this same component instance, so it is cleared.
				if (request.Id != 0)
				{
					request = new ProgramRequest();
					StateHasChanged();
				}
			}
		}


		/// <summary>
		/// Repeats the create-route reset after every render; once the reset runs, request.Id is 0,
		/// so the StateHasChanged it triggers does not cause another reset.
		/// </summary>
		protected override void OnAfterRender(bool firstRender)
		{
			if (!Id.HasValue)
			{
				if (request.Id != 0)
				{
					request = new ProgramRequest();
					StateHasChanged();
				}
			}
		}


		/// <summary>
		/// Removes this very sub-program; unsaved ones all have Id 0, so they are told apart by
		/// reference.
		/// </summary>
		private void RemoveSubProgram(SubProgramRequest sub)
		{
			request.SubPrograms.Remove(sub);
		}


		/// <summary>
		/// Runs only through EditForm OnValidSubmit, so validation of the whole model has passed
		/// before this code runs.
		/// </summary>
		async Task SubmitForm()
		{
			// Only null is rejected: a list emptied by removals is non-null and passes, and
			// requesting is never set on this early return.
			if (request.SubPrograms == null)
			{
				await JS.SwalError(CMSLoc["Lan"], "حداقل باید یک زیر برنامه تعریف شود");
				return;
			}

			// Sub-programs whose speakers were never picked get an empty list, so each one sends a
			// list rather than null.
			foreach (var sp in request.SubPrograms)
			{
				if (sp.Speakers == null)
				{
					sp.Speakers = new List<int>();
				}
			}
			requesting = true;
			if (Id.HasValue)
			{
				// The route Id overwrites whatever Id the mapping placed on the request, so the
				// edit targets the routed record.
				request.Id = Id.Value;
				var response = await _programManager.EditAsync(request);
				if (response.Succeeded)
				{
					requesting = false;
					requestStatus = 1;
					// Client-side navigation to the list page that adds a new history entry, since
					// forceLoad and replace are both false.
					_navigationManager.NavigateTo("/programs/",false, false);
            	}
				else
				{
					requesting = false;
					requestStatus = 2;
					// requesting is reset on both branches, so the button stops pulsing whatever
					// the outcome.
					requestFailedError = response.Title;
				}
			}
			else
			{
				var response = await _programManager.AddAsync(request);
				if (response.Succeeded)
				{
					requesting = false;
					requestStatus = 1;
					_navigationManager.NavigateTo("/programs/", false, false);
				}
				else
				{
					requesting = false;
					requestStatus = 2;
					requestFailedError = response.Title;
				}
			}
		}


		/// <summary>
		/// Creates the list on first use; the new item has default values, so its accordion heading
		/// shows the fallback title until Name_Fa is typed.
		/// </summary>
		private void AddSubProgram()
		{
			if (request.SubPrograms == null)
			{
				request.SubPrograms = new List<SubProgramRequest>();
			}
			request.SubPrograms.Add(new SubProgramRequest());
		}


		/// <summary>
		/// Same checks and calls as SubmitForm, but it is wired to a plain button inside each
		/// sub-program, so EditForm validation does not run first.
		/// </summary>
		async Task SubmitFormNoRedirect()
		{
			if (request.SubPrograms == null)
			{
				await JS.SwalError(CMSLoc["Lan"],"حداقل باید یک زیر برنامه تعریف شود");
				return;
			}
			foreach (var sp in request.SubPrograms)
			{
				if (sp.Speakers == null)
				{
					sp.Speakers = new List<int>();
				}
			}
			requesting = true;
			if (Id.HasValue)
			{
				request.Id = Id.Value;
				var response = await _programManager.EditAsync(request);
				if (response.Succeeded)
				{
					// Edit path: shows a success alert and stays on the page, keeping the current
					// model for further changes.
					await JS.SwalSuccess(CMSLoc["Lan"],"اطلاعات با موفقیت ذخیره گردید");
					requesting = false;
					requestStatus = 1;
				}
				else
				{
					requesting = false;
					requestStatus = 2;
					requestFailedError = response.Title;
				}
			}
			else
			{
				var response = await _programManager.AddAsync(request);
				if (response.Succeeded)
				{
					requesting = false;
					requestStatus = 1;
					// Add path: navigates to the list exactly as SubmitForm does, so a newly
					// created program does not stay open here.
					_navigationManager.NavigateTo("/programs/", false, false);
				}
				else
				{
					requesting = false;
					requestStatus = 2;
					requestFailedError = response.Title;
				}
			}
		}


		/// <summary>
		/// Reads the localized Lan entry on every access; NamedOptions uses it to pick Name_Fa or
		/// Name_En labels.
		/// </summary>
		private bool IsFarsi => CMSLoc["Lan"].Value == "fa";


		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "card-header ");
			// The header reads EditTitle on the edit route and CreateTitle on the create route.
			builder.AddContent(4, Id.HasValue ? CMSLoc["EditTitle"].Value : CMSLoc["CreateTitle"].Value);
			builder.CloseElement();
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "card-body");
			builder.OpenComponent<EditForm>(7);
			builder.AddAttribute(8, "Model", request);
			// Only a type=submit button inside the form reaches this callback, and only after
			// validation succeeds.
			builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
			// The EditContext argument is ignored; the content is always drawn by
			// RenderFormContent against the current request.
			builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
		}


		private void RenderFormContent(RenderTreeBuilder builder)
		{
			// Validates nested objects as well as the top level, so sub-program fields can report
			// errors along with the program fields.
			builder.OpenComponent<ObjectGraphDataAnnotationsValidator>(0);
			builder.CloseComponent();

			// Each helper opens its own region, so the numbers 1 to 9 here only need to stay
			// unique and fixed within this method.
			RenderTextGroup(builder, 1, NameLoc["Name_Fa"], true, request.FullName_Fa, v => request.FullName_Fa = v, () => request.FullName_Fa);
			RenderTextGroup(builder, 2, NameLoc["Name_En"], true, request.FullName_En, v => request.FullName_En = v, () => request.FullName_En);
			RenderTextGroup(builder, 3, NameLoc["IframeLink"], false, request.IframeLink, v => request.IframeLink = v, () => request.IframeLink);
			RenderTextGroup(builder, 4, NameLoc["InstagramLink"], false, request.InstagramLink, v => request.InstagramLink = v, () => request.InstagramLink);
			RenderTextGroup(builder, 5, NameLoc["RegistrationLink"], false, request.RegistrationLink, v => request.RegistrationLink = v, () => request.RegistrationLink);
			RenderDateGroup(builder, 6, NameLoc["StartDate"], "startDate", true, request.StartDate, v => request.StartDate = v, () => request.StartDate);

			// Each picker is drawn only when its list loaded with non-null Items; otherwise that
			// field is simply left out of the form.
			if (executives.Items != null)
			{
				RenderSelectGroup(builder, 7, NameLoc["ExecutiveId"], request.ExecutiveId, v => request.ExecutiveId = v, () => request.ExecutiveId,
					NamedOptions(executives.Items, o => o.Id, o => o.Name_Fa, o => o.Name_En));
			}

			if (locations.Items != null)
			{
				RenderSelectGroup(builder, 8, NameLoc["LocationId"], request.LocationId, v => request.LocationId = v, () => request.LocationId,
					NamedOptions(locations.Items, r => r.Id, r => r.Name_Fa, r => r.Name_En));
			}

			if (tickets.Items != null)
			{
				RenderSelectGroup(builder, 9, NameLoc["TicketId"], request.TicketId, v => request.TicketId = v, () => request.TicketId,
					NamedOptions(tickets.Items, t => t.Id, t => t.Name_Fa, t => t.Name_En));
			}

			builder.AddMarkupContent(10, "<br><br>");

			// The sub-program section appears only after the first AddSubProgram or an edit load;
			// the add button below is drawn in every case.
			if (request.SubPrograms != null)
			{
				builder.AddMarkupContent(11, "<h4>زیر برنامه ها</h4><hr>");
				builder.OpenElement(12, "div");
				builder.AddAttribute(13, "class", "accordion");
				// 1-based position passed to each sub-program to build its element ids, for
				// example heading1 and collapse1 for the first one.
				var counter = 0;
				foreach (var subProgram in request.SubPrograms)
				{
					counter++;
					// Every iteration uses the same sequence 14; the region inside
					// RenderSubProgram and its key let the diff tell the items apart.
					RenderSubProgram(builder, 14, subProgram, counter);
				}
				builder.CloseElement();
				builder.AddMarkupContent(15, "<br>");
			}

			builder.AddMarkupContent(16, "<br>");
			builder.OpenElement(17, "button");
			builder.AddAttribute(18, "class", "btn btn-hero-success");
			builder.AddAttribute(19, "type", "button");
			// type=button keeps this click from submitting the form; it only appends a sub-program
			// and re-renders.
			builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddSubProgram));
			builder.AddMarkupContent(21, "<i class=\"fa fa-plus\"></i> اضافه کردن زیر برنامه");
			builder.CloseElement();

			builder.AddMarkupContent(22, "<br><br>");
			builder.OpenElement(23, "div");
			builder.AddAttribute(24, "class", "form-group");
			builder.OpenElement(25, "button");
			// When not requesting, the concatenation yields the base classes with a trailing
			// space.
			builder.AddAttribute(26, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
			builder.AddAttribute(27, "type", "submit");
			builder.AddContent(28, CMSLoc["Send"].Value);
			builder.CloseElement();
			builder.CloseElement();

			// Shows the error saved by a failed load or save; status 1 renders nothing extra.
			if (requestStatus == 2)
			{
				builder.AddMarkupContent(29, "<br>");
				builder.OpenElement(30, "div");
				builder.AddAttribute(31, "class", "alert alert-danger");
				builder.AddContent(32, requestFailedError);
				builder.CloseElement();
			}

			// Lists every validation message in the edit context, including the nested sub-program
			// ones.
			builder.OpenComponent<ValidationSummary>(33);
			builder.CloseComponent();
		}


		/// <summary>
		/// Draws one accordion item; index is the 1-based position, so ids change when an earlier
		/// item is removed, while the key keeps each element tied to its object.
		/// </summary>
		private void RenderSubProgram(RenderTreeBuilder builder, int sequence, SubProgramRequest subProgram, int index)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			// Keying by the sub-program object lets the diff drop the right element when an item
			// in the middle of the list is removed.
			builder.SetKey(subProgram);
			builder.AddAttribute(1, "class", "accordion-item");

			builder.OpenElement(2, "h2");
			builder.AddAttribute(3, "class", "accordion-header");
			builder.AddAttribute(4, "id", $"heading{index}");
			builder.OpenElement(5, "button");
			builder.AddAttribute(6, "class", "accordion-button");
			builder.AddAttribute(7, "type", "button");
			builder.AddAttribute(8, "data-bs-toggle", "collapse");
			builder.AddAttribute(9, "data-bs-target", $"#collapse{index}");
			builder.AddAttribute(10, "aria-expanded", "true");
			builder.AddAttribute(11, "aria-controls", $"collapse{index}");
			// Falls back to a fixed heading while Name_Fa is null, empty or whitespace.
			builder.AddContent(12, string.IsNullOrWhiteSpace(subProgram.Name_Fa) ? "زیر برنامه جدید" : subProgram.Name_Fa);
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "id", $"collapse{index}");
			// The show class makes every item render expanded.
			builder.AddAttribute(15, "class", "accordion-collapse collapse show");
			builder.AddAttribute(16, "aria-labelledby", $"heading{index}");
			builder.AddAttribute(17, "data-bs-parent", "#accordionExample");
			builder.OpenElement(18, "div");
			builder.AddAttribute(19, "class", "accordion-body");

			// The expressions close over this sub-program, so validation messages attach to this
			// object and not to the top-level request.
			RenderTextGroup(builder, 20, NameLoc["Name_Fa"], true, subProgram.Name_Fa, v => subProgram.Name_Fa = v, () => subProgram.Name_Fa);
			RenderTextGroup(builder, 21, NameLoc["Name_En"], true, subProgram.Name_En, v => subProgram.Name_En = v, () => subProgram.Name_En);
			RenderTextGroup(builder, 22, NameLoc["Description_Fa"], false, subProgram.Description_Fa, v => subProgram.Description_Fa = v, () => subProgram.Description_Fa);
			RenderTextGroup(builder, 23, NameLoc["Description_En"], false, subProgram.Description_En, v => subProgram.Description_En = v, () => subProgram.Description_En);
			// Per-index ids, such as StartDate2 and EndDate2, keep the pickers of different
			// sub-programs from sharing an id.
			RenderDateGroup(builder, 24, NameLoc["StartDate"], $"StartDate{index}", false, subProgram.StartDate, v => subProgram.StartDate = v, () => subProgram.StartDate);
			RenderDateGroup(builder, 25, NameLoc["EndDate"], $"EndDate{index}", false, subProgram.EndDate, v => subProgram.EndDate = v, () => subProgram.EndDate);

			// Option values are the strings false and true, which InputSelect converts to the
			// bound type; the blank first option offers an empty choice.
			RenderSelectGroup(builder, 26, NameLoc["WillBeHeld"], subProgram.WillBeHeld, v => subProgram.WillBeHeld = v, () => subProgram.WillBeHeld, optionBuilder =>
			{
				optionBuilder.AddMarkupContent(0, "<option></option>");
				optionBuilder.OpenElement(1, "option");
				optionBuilder.AddAttribute(2, "value", "false");
				optionBuilder.AddContent(3, NameLoc["No"].Value);
				optionBuilder.CloseElement();
				optionBuilder.OpenElement(4, "option");
				optionBuilder.AddAttribute(5, "value", "true");
				optionBuilder.AddContent(6, NameLoc["Yes"].Value);
				optionBuilder.CloseElement();
			});

			RenderSelectGroup(builder, 27, NameLoc["LikePolicy"], subProgram.LikePolicy, v => subProgram.LikePolicy = v, () => subProgram.LikePolicy, optionBuilder =>
			{
				// The options are fixed markup with values 0 and 1 after a blank entry.
				optionBuilder.AddMarkupContent(0, "<option></option><option value=\"0\">بدون محدودیت زمانی</option><option value=\"1\">فقط در زمان برگزاری رویداد</option>");
			});

			// With no speaker list, the multi-select is omitted and the sub-program keeps whatever
			// Speakers it already had.
			if (speakers.Items != null)
			{
				RenderFragment speakerOptions = optionBuilder =>
				{
					foreach (var speaker in speakers.Items)
					{
						optionBuilder.OpenElement(0, "option");
						// Each option value is a speaker id, matching the int list held in
						// Speakers.
						optionBuilder.AddAttribute(1, "value", speaker.Id);
						optionBuilder.AddContent(2, speaker.FullName_Fa);
						optionBuilder.CloseElement();
					}
				};

				builder.OpenElement(28, "div");
				builder.AddAttribute(29, "class", "form-group fv-plugins-icon-container");
				builder.AddMarkupContent(30, "<label class=\"font-size-h6 font-weight-bolder text-dark\">سخنرانان</label>");
				builder.OpenComponent<MultiSelect>(31);
				builder.AddAttribute(32, "Id", $"speakers{index}");
				builder.AddAttribute(33, "Max", 20);
				builder.AddAttribute(34, "PlaceHolder", "سخنرانان را انتخاب کنید");
				builder.AddAttribute(35, "Value", subProgram.Speakers);
				// The component hands back a whole list, which replaces Speakers rather than being
				// merged into it.
				builder.AddAttribute(36, "ValueChanged", EventCallback.Factory.Create<List<int>>(this, v => subProgram.Speakers = v));
				builder.AddAttribute(37, "Options", speakerOptions);
				builder.CloseComponent();
				builder.CloseElement();
			}

			builder.AddMarkupContent(38, "<br>");
			builder.OpenElement(39, "div");
			builder.AddAttribute(40, "class", "text-left");

			builder.OpenElement(41, "button");
			builder.AddAttribute(42, "class", "btn btn-danger");
			builder.AddAttribute(43, "type", "button");
			// The delete button captures this sub-program at render time and removes that one.
			builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveSubProgram(subProgram)));
			// Removing an item changes the list and re-renders, so later items shift down by one
			// index.
			builder.AddContent(45, "حذف");
			builder.CloseElement();

			builder.OpenElement(46, "button");
			builder.AddAttribute(47, "class", "btn btn-success");
			builder.AddAttribute(48, "type", "button");
			// Saves without EditForm validation, which lets partial data be stored from inside a
			// sub-program.
			builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitFormNoRedirect));
			builder.AddContent(50, "ثبت اطلاعات");
			builder.CloseElement();

			builder.CloseElement();
			builder.AddMarkupContent(51, "<br>");

			// Closes the accordion body, the collapse container and the item, in that order,
			// before the region ends.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseRegion();
		}


		/// <summary>
		/// Returns a fragment, so items and IsFarsi are read when the select draws its options, not
		/// when this method is called.
		/// </summary>
		private RenderFragment NamedOptions<T>(IEnumerable<T> items, Func<T, object> value, Func<T, string> nameFa, Func<T, string> nameEn) => builder =>
		{
			// The blank option comes first, so a select whose bound value matches no item shows
			// empty.
			builder.AddMarkupContent(0, "<option></option>");
			foreach (var item in items)
			{
				builder.OpenElement(1, "option");
				builder.AddAttribute(2, "value", value(item));
				builder.AddContent(3, IsFarsi ? nameFa(item) : nameEn(item));
				builder.CloseElement();
			}
		};


		/// <summary>
		/// Static helper; required only adds the red asterisk before the text and does not itself
		/// enforce anything.
		/// </summary>
		private static void RenderLabel(RenderTreeBuilder builder, int sequence, string text, bool required)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "label");
			builder.AddAttribute(1, "class", LabelCss);
			if (required)
			{
				builder.AddMarkupContent(2, "<span class=\"text-danger\">*</span> ");
			}
			builder.AddContent(3, text);
			builder.CloseElement();
			builder.CloseRegion();
		}


		/// <summary>
		/// The For expression must point at a model property for the message to match the field's
		/// validation errors.
		/// </summary>
		private static void RenderValidationMessage<T>(RenderTreeBuilder builder, int sequence, Expression<Func<T>> expression)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<ValidationMessage<T>>(0);
			builder.AddAttribute(1, "For", expression);
			builder.CloseComponent();
			builder.CloseRegion();
		}


		/// <summary>
		/// InputText needs Value, ValueChanged and ValueExpression together; the same expression
		/// feeds the validation message, so both refer to the same field.
		/// </summary>
		private void RenderTextGroup(RenderTreeBuilder builder, int sequence, string label, bool required, string value, Action<string> setter, Expression<Func<string>> expression)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-group");
			RenderLabel(builder, 2, label, required);
			builder.OpenComponent<InputText>(3);
			builder.AddAttribute(4, "class", InputCss);
			builder.AddAttribute(5, "type", "text");
			builder.AddAttribute(6, "autocomplete", "off");
			builder.AddAttribute(7, "Value", value);
			builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create(this, setter));
			builder.AddAttribute(9, "ValueExpression", expression);
			builder.CloseComponent();
			RenderValidationMessage(builder, 10, expression);
			builder.CloseElement();
			builder.CloseRegion();
		}


		/// <summary>
		/// The label is always drawn with the required asterisk; textType adds type=text only when
		/// true, which applies to the top-level start date but not to the sub-program dates.
		/// </summary>
		private void RenderDateGroup(RenderTreeBuilder builder, int sequence, string label, string id, bool textType, DateTime? value, Action<DateTime?> setter, Expression<Func<DateTime?>> expression)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-group");
			RenderLabel(builder, 2, label, true);
			builder.OpenComponent<DateTimePicker>(3);
			builder.AddAttribute(4, "Id", id);
			builder.AddAttribute(5, "class", InputCss);
			if (textType)
			{
				builder.AddAttribute(6, "type", "text");
			}
			builder.AddAttribute(7, "autocomplete", "off");
			builder.AddAttribute(8, "Value", value);
			builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create(this, setter));
			builder.AddAttribute(10, "ValueExpression", expression);
			builder.CloseComponent();
			RenderValidationMessage(builder, 11, expression);
			builder.CloseElement();
			builder.CloseRegion();
		}


		/// <summary>
		/// T is inferred from the bound property, so one helper serves id pickers and the
		/// sub-program selects alike; options supplies the option list.
		/// </summary>
		private void RenderSelectGroup<T>(RenderTreeBuilder builder, int sequence, string label, T value, Action<T> setter, Expression<Func<T>> expression, RenderFragment options)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-group");
			RenderLabel(builder, 2, label, true);
			builder.OpenComponent<InputSelect<T>>(3);
			builder.AddAttribute(4, "class", InputCss);
			builder.AddAttribute(5, "Value", value);
			builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create(this, setter));
			builder.AddAttribute(7, "ValueExpression", expression);
			builder.AddAttribute(8, "ChildContent", options);
			builder.CloseComponent();
			RenderValidationMessage(builder, 9, expression);
			builder.CloseElement();
			builder.CloseRegion();
		}
	}
}
