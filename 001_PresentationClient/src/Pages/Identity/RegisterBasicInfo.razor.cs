/*
 * Code-behind for the Blazor page at /register/basicinfo, which collects basic sign-up data, sends
 * it to the server and, on success, logs the user in and moves them on. When the page starts, it
 * reads a saved redirect URI and any earlier register response from browser local storage, and it
 * reuses that response's session in the outgoing request. AgreeRules records that the user
 * accepted the rules and scrolls to the top. CreateUser sends the request through the user
 * manager. On success it logs in with the returned token, clears the stored redirect and
 * navigates. On failure it keeps the error title and shows an alert.
 */
using Blazored.LocalStorage;


using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

using Presentation.Client.Components.FormInputs;
using Presentation.Client.Helpers;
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

using Shared.Requests.Identity;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Identity.Register;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Identity;

[Authorize]
[AllowAnonymous]
[Layout(typeof(Presentation.Client.Shared.AuthLayout))]
[Route("/register/basicinfo")]
public partial class RegisterBasicInfo
{

  [Parameter]
  [SupplyParameterFromQuery]
  public string RedirectUrl { get; set; }
  /// <summary>
  /// Loaded from the local storage key "redirectUri" at init; null when that key is absent, which
  /// sends the user to the default route after registration.
  /// </summary>
  private string redirectUri { get; set; }
  /// <summary>
  /// True while the registration call is in flight and reset on both outcomes, so the markup can
  /// reflect a pending request.
  /// </summary>
  private bool registering;

  protected override async Task OnInitializedAsync()
  {
    string redirectUriRes =
        await _localStorage.GetItemAsync<string>("redirectUri");
    redirectUri = redirectUriRes;

    //the user may started the registeration prosecc before and went to login for payment , so we need the session
    var data = await _localStorage.GetItemAsync<RegisterResponse>("registerResponse");
    // Only the session is carried over; with no stored register response the request keeps its
    // default session.
    if (data != null)
    {
      request.Session = data.Session;
    }

    // The request language comes from the localized "Lan" entry, so the server receives the
    // current culture's value.
    request.Language = CMSLoc["Lan"];
  }
  private RegisterBasicInfoRequest request = new();
  private AgreeRule requestAgreeRules = new AgreeRule();
  /// <summary>
  /// 0 before any attempt, 1 after a successful registration, 2 after a failed one.
  /// </summary>
  private int registerStatus = 0;
  private string registerFailedError;
  public class AgreeRule
  {

  }
  private bool agreeRules = false;

  private async Task AgreeRules()
  {
    agreeRules = true;

    // Calls a page-level JavaScript function named scrollToTop; the call throws if that function
    // is not defined.
    await JSRuntime.InvokeVoidAsync("scrollToTop");

    StateHasChanged();
  }
  #region inject
  [Inject]
  private IJSRuntime JSRuntime { get; set; }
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

  [Inject]
  private IJSRuntime JS { get; set; }

  #endregion
  public DateTime? TestDateTime { get; set; } = DateTime.Now;

  private async Task CreateUser()
  {
    registering = true;

    var result = await _userManager.RegisterBasicInfoAsync(request);
    if (result.Succeeded)
    {
      registering = false;
      registerStatus = 1;
      //now the user registered we need to fill the user 
      await _authenticationManager.LoginByToken(result.Data);

      // Only the stored copy is removed; the in-memory redirectUri read at init still decides the
      // navigation below.
      await _localStorage.RemoveItemAsync("redirectUri");
      await JS.SwalSuccess(CMSLoc["Lan"],"پیش ثبث نام با موفقیت انجام شد");

      // For example, a stored "/booth/5" sends the user back there, while no stored value leads to
      // /register/selecttype.
      if (redirectUri != null)
      {
        _navigationManager.NavigateTo(redirectUri, forceLoad: false, replace: false);
      }
      else
      {
        _navigationManager.NavigateTo("/register/selecttype", forceLoad: false, replace: false);
      }
    }
    else
    {
      registering = false;
      registerStatus = 2;
      // The server's result title serves as the failure message, both kept here and shown in the
      // error alert.
      registerFailedError = result.Title;

      await JS.SwalError(CMSLoc["Lan"], result.Title);
    }
  }
}
