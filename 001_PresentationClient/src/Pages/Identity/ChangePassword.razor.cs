/*
 * Serves the signed-in page at /user/change-password, shown in the menu-less layout. SubmitForm
 * passes the page's single ChangePasswordRequest to the account manager's ChangePasswordAsync. It
 * records the outcome in three fields: a busy flag, a numeric status and the failure title.
 * Nothing else on the page calls the injected services.
 */
namespace Presentation.Client.Pages.Identity
{
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.Localization;
    using Microsoft.JSInterop;
    using global::Shared.Requests.Identity;
    using global::Shared.Resources;
    using global::Shared.Resources.Exhibition;
    using global::Shared.Wrapper;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Threading.Tasks;

    [Authorize]
    [Route("/user/change-password")]
    [Layout(typeof(Shared.MainLayoutWithOutMenu))]
    public partial class ChangePassword
    {
        /// <summary>
        /// Created once per component instance and sent as is, so the values it holds at submit
        /// time are what goes out. Neither outcome resets it, so a retry resends the same values.
        /// </summary>
        private ChangePasswordRequest request = new();

        /// <summary>
        /// True only while ChangePasswordAsync is awaited. Both branches set it back to false.
        /// </summary>
        private bool requesting;
        /// <summary>
        /// 0 before any attempt, 1 after a successful change, 2 after a failed one. A later attempt
        /// overwrites the earlier value.
        /// </summary>
        private int requestStatus = 0;
        /// <summary>
        /// Holds the Title of the last failed response. A later success leaves it in place; only
        /// requestStatus tells the two outcomes apart.
        /// </summary>
        private string requestFailedError;
        #region Inject
        [Inject]
        private Infrastructure.Managers.BootcampRegistration.IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject]
        private Infrastructure.Managers.Payment.IPaymentManager _paymentManager { get; set; }
        [Inject]
        private Infrastructure.Managers.Booth.IBoothManager _boothManager { get; set; }
        [Inject]
        private Infrastructure.Managers.Form.IFormManager _formManager { get; set; }
        [Inject]
        private Infrastructure.Managers.Identity.Users.IUserManager _userManager { get; set; }
        [Inject]
        private Infrastructure.Managers.Identity.Roles.IRoleManager _roleManager { get; set; }
        [Inject]
        private Infrastructure.Managers.Preferences.PreferenceManager _preferenceManager { get; set; }
        [Inject]
        private Infrastructure.Managers.Interceptors.IHttpInterceptorManager _interceptor { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        private IAuthorizationService _authorizationService { get; set; }
        [Inject]
        private Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject]
        private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
        [Inject]
        private NavigationManager _navigationManager { get; set; }
        [Inject]
        private Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }
        [Inject]
        private Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }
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
        /// <summary>
        /// Flags the request as running, awaits the account manager, then sets requestStatus to 1
        /// or 2 from response.Succeeded. The failure Title is copied for display.
        /// </summary>
        private async Task SubmitForm()
        {

            requesting = true;
            var response = await _accountManager.ChangePasswordAsync(request);
            if (response.Succeeded)
            {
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
    }
}
