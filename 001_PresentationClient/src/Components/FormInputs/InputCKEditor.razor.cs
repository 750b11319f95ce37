/*
 * Wraps a browser rich-text editor around a textarea. The textarea is rendered with an id and the
 * current text. On the first render the editor script is loaded and then initialised on that id
 * with the image upload URL, a .NET reference to this component and a language code. The script
 * reports edits by calling EditorDataChanged, which stores the text in CurrentValue. Disposal asks
 * the script to remove the editor for the same id, so Id must stay unchanged for the component's
 * lifetime. The per-instance fallback keeps it stable when no Id is set.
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
using System.Collections.Generic;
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
using System.Net.Http;
using Microsoft.Extensions.Options;
using System.Text.Json;

namespace Presentation.Client.Components.FormInputs;

[Authorize]
public class InputCKEditor:InputTextArea
{



	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "textarea");
		// Extra attributes are added before id, class and value. When names clash the later
		// attribute wins, so these three override any id, class or value in AdditionalAttributes.
		__builder.AddMultipleAttributes(1, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<KeyValuePair<string, object>>>(AdditionalAttributes));
		__builder.AddAttribute(2, "id", (string?)Id);
		__builder.AddAttribute(3, "class", CssClass);
		__builder.AddAttribute(4, "value", CurrentValue);
		__builder.CloseElement();
	}

	[Parameter]
	public string? Id
	{
		// Without an explicit Id, the id is "CKEditor_" followed by this instance's uid, so two
		// editors on one page get different ids.
		get => _id ?? "CKEditor_" + uid;
		set => _id = value;

	}
	private string? _id;
	[Parameter]
	public string UrlToPostImage { get; set; } = "/filesave";

	[Parameter]
	public string Lan { get; set; } = "en";
	
	/// <summary>
	/// A new Guid per instance is lowercased and stripped of its four hyphens. This leaves an
	/// unbroken 32-character hex string.
	/// </summary>
	readonly string uid = Guid.NewGuid().ToString().ToLower().Replace("-", "");

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{

			// The load call is awaited before the init call, so init only starts after load has
			// returned. Later renders skip both calls.
			await JSRuntime.InvokeVoidAsync("LoadCKEditor");
			// The DotNetObjectReference lets the script call EditorDataChanged on this particular
			// instance.
			await JSRuntime.InvokeVoidAsync("CKEditorInit", Id, UrlToPostImage, DotNetObjectReference.Create(this), Lan);

		}
		await base.OnAfterRenderAsync(firstRender);

	}
	[JSInvokable]
	public Task EditorDataChanged(string data)
	{
		// Setting CurrentValue goes through InputBase, which updates the bound value and notifies
		// the edit context. StateHasChanged then re-renders so the textarea's value matches the
		// editor.
		CurrentValue = data;
		StateHasChanged();
		return Task.CompletedTask;
	}
	protected override void Dispose(bool disposing)
	{
		// The destroy call is started but not awaited, so Dispose stays synchronous. It passes the
		// same Id that CKEditorInit received.
		JSRuntime.InvokeVoidAsync("CKEditorDestroy", Id);
		base.Dispose(disposing);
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

}
