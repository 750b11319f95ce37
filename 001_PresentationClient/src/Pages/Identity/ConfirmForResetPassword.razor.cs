/*
 * Runs the code-entry step of a password reset at /confirmforresetpassword, under AuthLayout.
 * AllowAnonymous overrides Authorize here, so the page opens without a login. On init a one-second
 * timer counts Secound down and re-renders each tick. SubmitForm sends the session kept in local
 * storage to get a reset token, stores that token under "ResetPasswordToken" and then navigates to
 * /reset-password/{UserName}. ResendCode sends the same session to request a new code and restarts
 * the countdown at 20. Dispose stops the timer when the component leaves.
 */
namespace Presentation.Client.Pages.Identity
{
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.Localization;
    using Microsoft.JSInterop;
    using global::Shared.Requests.Identity;
    using global::Shared.Requests.Identity.Register;
    using global::Shared.Resources;
    using global::Shared.Resources.Exhibition;
    using global::Shared.Responses.Identity;
    using global::Shared.Responses.Identity.Register;
    using global::Shared.Responses.Identity.ResetPassword;
    using global::Shared.Wrapper;
    using System;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Timers;

    [Authorize]
    [AllowAnonymous]
    [Route("/confirmforresetpassword")]
    [Layout(typeof(Shared.AuthLayout))]
    public partial class ConfirmForResetPassword : IDisposable
    {
        /// <summary>
        /// Starts at 30, drops by one per timer tick and stops at 0. For example, after 30 ticks it
        /// reads 0 and stays there. ResendCode sets it back to 20, not 30.
        /// </summary>
        private int Secound = 30;

        /// <summary>
        /// Created in OnInitializedAsync and released in Dispose.
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// Reused for every submit. Its Session is overwritten from local storage just before each
        /// call.
        /// </summary>
        private GetResetTokenRequest request = new();

        /// <summary>
        /// Appended to the target path after a successful submit, so "user1" gives
        /// /reset-password/user1. A null value concatenates as empty and gives /reset-password/.
        /// </summary>
        [Parameter] public string UserName { get; set; }

        /// <summary>
        /// True only while a token or resend call is awaited.
        /// </summary>
        private bool Sending;
        /// <summary>
        /// 0 before any outcome, 1 after a token is obtained, 2 after either call fails. A
        /// successful resend does not change it.
        /// </summary>
        private int requestStatus = 0;
        /// <summary>
        /// Title of the most recent failed response, from either SubmitForm or ResendCode.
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
        /// Starts a one-second timer that counts Secound down to zero and re-renders every tick.
        /// The timer is stopped and disposed when the component is disposed.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            {
                timer = new System.Timers.Timer();
                // Elapsed fires on a thread-pool thread, not the renderer's, so StateHasChanged is
                // routed through InvokeAsync. The page re-renders on every tick, even after
                // Secound has reached 0.
                timer.Elapsed += async (Object s, ElapsedEventArgs e) =>
                {
                    // Keeps the countdown from going below zero.
                    if (Secound > 0)
                    {
                        Secound -= 1;
                    }
                    await InvokeAsync(StateHasChanged);
                };
                // 1000 ms gives one decrement per second.
                timer.Interval = 1000;
                timer.Start();
            }
        }
        public void Dispose()
        {
            // Stop comes before Dispose so no further ticks are raised. The null checks cover a
            // Dispose call when no timer was created.
            timer?.Stop();
            timer?.Dispose();
        }
        private async Task SubmitForm()
        {

            // Expects an earlier step to have stored "resetPasswordResponse"; if it is missing,
            // no session is sent and the server's refusal is shown.
            var account = await _localStorage.GetItemAsync<ResetPasswordResponse>("resetPasswordResponse");
            request.Session = account?.Session;
            Sending = true;
            // On success, response.Data.Token is read without a null check.
            var response = await _userManager.GetResetTokenAsync(request);
            if (response.Succeeded)
            {
                requestStatus = 1;
                Sending = false;
                // The token is written before NavigateTo, so it is already saved when navigation
                // starts.
                await _localStorage.SetItemAsync("ResetPasswordToken", response.Data.Token);
                // replace: false pushes a new history entry, so this page stays reachable with
                // Back.
                _navigationManager.NavigateTo("/reset-password/" + UserName, replace: false);
            }
            else
            {
                Sending = false;
                requestStatus = 2;
                requestFailedError = response.Title;
            }
        }
        private async Task ResendCode()
        {

            // Reads the session ForgotPassword stored, the same key SubmitForm uses.
            var account = await _localStorage.GetItemAsync<ResetPasswordResponse>("resetPasswordResponse");
            var Request = new ResendRequest();
            Request.Session = account?.Session;
            Sending = true;
            var response = await _userManager.ResendCodeResetPasswordAsync(Request);
            if (response.Succeeded)
            {
                // Restarts the countdown at 20 once the server accepts the resend.
                Secound = 20;
                Sending = false;
                // Renders the new Secound at once rather than waiting for the next timer tick.
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                Sending = false;
                requestStatus = 2;
                requestFailedError = response.Title;
            }
        }
    }
}
