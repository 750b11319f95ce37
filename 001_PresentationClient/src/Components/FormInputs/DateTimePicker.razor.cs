/*
 * Shows a date-and-time field for a nullable DateTime, using the same icon, disabled visible box
 * and hidden box as the string date field, named from Id. The first render calls the browser
 * function DateTimePickerInit with Id. After that, and after every later render, a non-null value
 * is split into Persian calendar parts and sent to the script through SetValueDateTimePicker. The
 * visible box's own text comes from BindConverter's culture formatting of the DateTime. Its change
 * event converts text back into a DateTime? and stores it in CurrentValue.
 */
using Microsoft.AspNetCore.Authorization;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using System;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using Shared.Resources.Exhibition;
using System.Globalization;
using System.Net.Http;
using Microsoft.Extensions.Options;
using System.Text.Json;
namespace Presentation.Client.Components.FormInputs;

[Authorize]
public class DateTimePicker : InputBase<DateTime?>
{
	/// <summary>
	/// The sequence numbers stay fixed per frame and must be unique. Add new numbers rather than
	/// renumbering, so the renderer can keep matching frames between renders.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "input-group mb-3");
		__builder.OpenElement(2, "span");
		__builder.AddAttribute(3, "class", "input-group-text cursor-pointer");
		// The span's id is Id itself, and the inputs below use Id plus "-text" and "-date". These
		// are the same Id strings later passed to both script calls.
		__builder.AddAttribute(4, "id", (string?)Id);
		__builder.AddAttribute(5, "style", "cursor:pointer");
		__builder.AddMarkupContent(6, "📅");
		__builder.CloseElement();
		__builder.AddMarkupContent(7, "\r\n\t");
		__builder.OpenElement(8, "input");
		__builder.AddAttribute(9, "type", "text");
		__builder.AddAttribute(10, "class", (string?)("form-control " + CssClass));
		__builder.AddAttribute(11, "disabled");
		__builder.AddAttribute(12, "data-name", (string?)(Id + "-text"));
		// BindConverter formats with the current culture, so this text is not the Persian string
		// sent to the script below. A null value gives a null attribute value, which the renderer
		// leaves out.
		__builder.AddAttribute(13, "value", BindConverter.FormatValue(CurrentValue));
		// The binder converts the changed text to DateTime? before the setter stores it in
		// CurrentValue.
		__builder.AddAttribute(14, "onchange", EventCallback.Factory.CreateBinder<DateTime?>(this, __value => CurrentValue = __value, CurrentValue));
		__builder.SetUpdatesAttributeName("value");
		__builder.CloseElement();
		__builder.AddMarkupContent(15, "\r\n\t");
		__builder.OpenElement(16, "input");
		__builder.AddAttribute(17, "type", "text");
        __builder.AddAttribute(18, "class", "form-control");
		__builder.AddAttribute(19, "style", "display:none;");
		__builder.AddAttribute(20, "data-name", (string?)(Id + "-date"));
		__builder.CloseElement();
		__builder.CloseElement();
	}

	[Parameter]
	public string Id { get; set; }



	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			await JSRuntime.InvokeVoidAsync("DateTimePickerInit", Id);
		}
		// Unlike the init call, this block runs on every render, so the script receives the value
		// again each time the component re-renders. On the first pass it follows the init because
		// both calls are awaited in order.
		if (CurrentValue.HasValue)
		{
			// Year, month and day come from PersianCalendar, and hour and minute match the
			// DateTime's own time of day. No part is zero-padded: month 1 is written "1", and hour
			// 9 with minute 5 becomes "9:5".
			var dateInput =
				$"{pc.GetYear(CurrentValue.Value)}/{pc.GetMonth(CurrentValue.Value)}/{pc.GetDayOfMonth(CurrentValue.Value)} {pc.GetHour(CurrentValue.Value)}:{pc.GetMinute(CurrentValue.Value)}";
			await JSRuntime.InvokeVoidAsync("SetValueDateTimePicker", Id, dateInput);
		}

		await base.OnAfterRenderAsync(firstRender);
	}
	/// <summary>
	/// The text argument is ignored. The result is the current value, the message is empty and the
	/// call always succeeds, so no text is rejected.
	/// </summary>
	protected override bool TryParseValueFromString(string value, out DateTime? result, out string validationErrorMessage)
	{
		result = CurrentValue;
		validationErrorMessage = "";
		return true;

	}

	[Inject] private IJSRuntime JSRuntime { get; set; }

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

	PersianCalendar pc = new();
}
