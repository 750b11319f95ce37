/*
 * Renders a two-step appointment picker: a date input with a Next button until a day is set, then
 * three fixed time slots for that day with a Taken or Available badge beside a calendar
 * placeholder. All view state lives in the selectedDay field and the reservedTimeSlots list, and
 * BuildRenderTree picks its branch from selectedDay on every render. Clicking a slot adds it to
 * the list, passes the whole list to a JavaScript function, and clears the day, so the next render
 * shows the date input again. Each JavaScript call is started without awaiting its task.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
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
using Shared.Resources;
using Shared.Resources.Exhibition;

namespace Presentation.Client.Pages
{
	[Authorize]
	[Route("/appointment-scheduler")]
	public class Test : ComponentBase
	{
		[Inject] private IJSRuntime JSRuntime { get; set; }
		/// <summary>
		/// Null shows the date input and a value shows the slot list. The input's change handler
		/// sets it, so the slot list appears on the re-render after a date is picked, whether or
		/// not Next is pressed.
		/// </summary>
		private DateTime? selectedDay;
		/// <summary>
		/// Kept only in component memory, so reservations last as long as this component instance.
		/// </summary>
		private List<DateTime> reservedTimeSlots = new List<DateTime>();

		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.AddMarkupContent(0, "<h3>Choose or Reserve an Appointment</h3>");

			if (selectedDay.HasValue)
			{
				// The sequence numbers are fixed per position in the markup, not per item. Inside
				// the loop, 10 to 17 repeat for every slot, and the renderer diffs slots by
				// position in the list.
				__builder.OpenElement(1, "div");
				__builder.AddAttribute(2, "class", "container");
				__builder.OpenElement(3, "div");
				__builder.AddAttribute(4, "class", "row");
				__builder.OpenElement(5, "div");
				__builder.AddAttribute(6, "class", "col-md-4");
				__builder.AddMarkupContent(7, "<h4>Available Time Slots</h4>\r\n\t\t\t\t");
				__builder.OpenElement(8, "ul");
				__builder.AddAttribute(9, "class", "list-group");
				foreach (var timeSlot in GetAvailableTimeSlots(selectedDay.Value))
				{
					__builder.OpenElement(10, "li");
					__builder.AddAttribute(11, "class", "list-group-item d-flex justify-content-between align-items-center");
					// Each lambda captures its own timeSlot from the foreach, so every item
					// reserves its own time.
					__builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ReserveTimeSlot(timeSlot)));
					__builder.AddContent(13, timeSlot.ToShortTimeString());
					__builder.AddMarkupContent(14, "\r\n\t\t\t\t\t\t\t");
					__builder.OpenElement(15, "span");
					__builder.AddAttribute(16, "class", "badge badge-primary badge-pill");
					__builder.AddContent(17, GetTimeSlotStatus(timeSlot));
					__builder.CloseElement();
					__builder.CloseElement();
				}
				__builder.CloseElement();
				__builder.CloseElement();
				__builder.AddMarkupContent(18, "\r\n\t\t\t");
				__builder.OpenElement(19, "div");
				__builder.AddAttribute(20, "class", "col-md-8");
				__builder.OpenElement(21, "h4");
				__builder.AddContent(22, "Calendar for ");
				__builder.AddContent(23, selectedDay.Value.ToShortDateString());
				__builder.CloseElement();
				__builder.AddMarkupContent(24, "\r\n\t\t\t\t<div id=\"appointment-calendar\"></div>");
				__builder.CloseElement();
				__builder.CloseElement();
				__builder.CloseElement();
			}
			else
			{
				__builder.OpenElement(25, "div");
				__builder.AddMarkupContent(26, "<label for=\"datepicker\">Choose a Day:</label>\r\n\t\t");
				__builder.OpenElement(27, "input");
				__builder.AddAttribute(28, "type", "date");
				__builder.AddAttribute(29, "id", "datepicker");
				// The invariant "yyyy-MM-dd" format is the shape an HTML date input reads and
				// writes, so the value round-trips regardless of the user's culture.
				__builder.AddAttribute(30, "value", BindConverter.FormatValue(selectedDay, "yyyy-MM-dd", CultureInfo.InvariantCulture));
				// The binder parses the input's string with the same format back into the nullable
				// field, then re-renders. Clearing the input yields null and keeps the picker
				// shown.
				__builder.AddAttribute(31, "onchange", EventCallback.Factory.CreateBinder(this, __value => selectedDay = __value, selectedDay, "yyyy-MM-dd", CultureInfo.InvariantCulture));
				// Marks value as the attribute this change handler updates, so diffing does not
				// overwrite what the browser already holds.
				__builder.SetUpdatesAttributeName("value");
				__builder.CloseElement();
				__builder.AddMarkupContent(32, "\r\n\t\t");
				__builder.OpenElement(33, "button");
				__builder.AddAttribute(34, "class", "btn btn-primary");
				__builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowAvailableTimeSlots()));
				__builder.AddContent(36, "Next");
				__builder.CloseElement();
				__builder.CloseElement();
			}
		}

		protected override void OnInitialized()
		{
			base.OnInitialized();
			// The invoke task is not awaited, so initialization continues before the script runs.
			InitializeAppointmentScheduler();
		}

		private void InitializeAppointmentScheduler()
		{
			JSRuntime.InvokeVoidAsync("initializeAppointmentScheduler");
		}

		private void ShowAvailableTimeSlots()
		{
			if (selectedDay.HasValue)
			{
				// Only calls into JavaScript. The switch to the slot view comes from selectedDay
				// being set, not from this call.
				JSRuntime.InvokeVoidAsync("showAvailableTimeSlots", selectedDay.Value);
			}
		}

		private List<DateTime> GetAvailableTimeSlots(DateTime selectedDate)
		{
			// Slots are the chosen date's time of day plus fixed hours. A picked date at midnight
			// gives 09:00, 11:00 and 14:00 on that day.
			var availableTimeSlots = new List<DateTime>
			{
				selectedDate.AddHours(9),
				selectedDate.AddHours(11),
				selectedDate.AddHours(14),
			};

			return availableTimeSlots;
		}

		private string GetTimeSlotStatus(DateTime timeSlot)
		{
			// DateTime equality compares ticks. A slot rebuilt for the same date and hour matches
			// a stored one, so picking that day again shows Taken.
			return reservedTimeSlots.Contains(timeSlot) ? "Taken" : "Available";
		}

		private void ReserveTimeSlot(DateTime timeSlot)
		{
			// Skips duplicates, so clicking a taken slot adds nothing but still resends the list
			// and resets the day.
			if (!reservedTimeSlots.Contains(timeSlot))
			{
				reservedTimeSlots.Add(timeSlot);
			}

			// Update the reserved time slot status in the calendar
			JSRuntime.InvokeVoidAsync("updateReservedTimeSlots", reservedTimeSlots);

			// Clear the selected day after reserving a time slot
			selectedDay = null;
		}

		/// <summary>
		/// These services are set by the framework through property injection before OnInitialized
		/// runs.
		/// </summary>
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
		/// <summary>
		/// Resolves to the same IJSRuntime service as JSRuntime.
		/// </summary>
		[Inject] private IJSRuntime JS { get; set; }
	}
}
