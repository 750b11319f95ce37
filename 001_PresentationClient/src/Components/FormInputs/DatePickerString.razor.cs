/*
 * Shows a date field that stores its value as a plain string. It renders a clickable calendar
 * icon, a disabled visible text box bound to CurrentValue through its change event, and a hidden
 * text box, all tagged with names built from Id. After the first render it calls the browser
 * function DatePickerInit with Id. New values reach the component through the change binder,
 * because parsing through InputBase always hands back the current value.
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
public class DatePickerString:InputBase<string>
{
	/// <summary>
	/// Each call carries a fixed sequence number that the renderer uses to match frames between
	/// renders. The numbers must stay unique, so a new element or attribute needs a new number
	/// rather than a reused one.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "input-group mb-3");
		__builder.OpenElement(2, "span");
		__builder.AddAttribute(3, "class", "input-group-text cursor-pointer");
		// The icon span takes Id as its HTML id, and the two inputs take data-name values with
		// suffixes. For Id "start" these are id "start", "start-text" and "start-date", so two
		// pickers sharing an Id would give duplicate element ids.
		__builder.AddAttribute(4, "id", (string?)Id);
		__builder.AddAttribute(5, "style", "cursor:pointer");
		__builder.AddMarkupContent(6, "📅");
		__builder.CloseElement();
		__builder.AddMarkupContent(7, "\r\n\t");
		__builder.OpenElement(8, "input");
		__builder.AddAttribute(9, "type", "text");
		__builder.AddAttribute(10, "class", (string?)("form-control " + CssClass));
		// The bare disabled attribute stops the user from typing into the visible box.
		__builder.AddAttribute(11, "disabled");
		__builder.AddAttribute(12, "data-name", (string?)(Id + "-text"));
		__builder.AddAttribute(13, "value", BindConverter.FormatValue(CurrentValue));
		// The change event assigns the incoming string to CurrentValue. Marking value as the
		// attribute this event updates lets the renderer treat the new text as already present in
		// the browser when it diffs.
		__builder.AddAttribute(14, "onchange", EventCallback.Factory.CreateBinder<string>(this, __value => CurrentValue = __value, CurrentValue));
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
			// This runs only on the first render, once the elements named from Id are in the page.
			// Later renders skip it.
			await JSRuntime.InvokeVoidAsync("DatePickerInit", Id);
		}
		await base.OnAfterRenderAsync(firstRender);
	}

	/// <summary>
	/// The incoming text is ignored. The result is the existing CurrentValue, the error message is
	/// empty and the method reports success, so no string is ever rejected here.
	/// </summary>
	protected override bool TryParseValueFromString(string value, out string result,
		out string validationErrorMessage)
	{
		result = CurrentValue;
		validationErrorMessage = "";
		return true;
	}

	[Inject]
	private IJSRuntime JSRuntime { get; set; }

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

	private PersianCalendar pc = new();
}
