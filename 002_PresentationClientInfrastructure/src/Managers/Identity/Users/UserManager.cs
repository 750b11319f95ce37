/*
 * Wraps the user and identity HTTP API for the client: each method picks a route from
 * UserEndpoint, sends one GET, POST, PUT or DELETE request through the injected HttpClient, and
 * turns the response into an IResult through the To or ToResult extension methods. Most routes are
 * format strings whose argument is the localized "Lan" resource value, so the language in the URL
 * follows the localizer's current culture. The class keeps no state between calls beyond the two
 * injected services, so its methods can be called in any order and do not depend on one another.
 */
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Identity;
using Shared.Requests.Identity.OTP;
using Shared.Requests.Identity.Register;
using Shared.Responses.Identity;
using Shared.Responses.Identity.OTP;
using Shared.Responses.Identity.Register;
using Shared.Responses.Identity.ResetPassword;
using Shared.Resources;
using Shared.Wrapper;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Infrastructure.Managers.Identity.Users
{
    /// <summary>
    /// Each public method maps to a single request; errors from the HttpClient call propagate to
    /// the caller, and response conversion is left entirely to the extension methods.
    /// </summary>
    public class UserManager : IUserManager
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Set only in the constructor; it supplies the "Lan" string that is placed into the
        /// localized route templates.
        /// </summary>
        private IStringLocalizer<CMSResource> _localizer;

        public UserManager(HttpClient httpClient, IStringLocalizer<CMSResource> localizer)
        {
            _httpClient = httpClient;
            _localizer = localizer;
        }

        /// <summary>
        /// The nullable paging values and the sort and search strings are passed to
        /// UserEndpoint.GetAll unchanged, so any defaults for a null page or page size come from
        /// that route builder or the server.
        /// </summary>
        public async Task<IResult<PaginatedList<UserResponse>>> GetAllAsync(string search, int? page, int? pageSize, string sortDir, string sortColumnName)
        {
            var response = await _httpClient.GetAsync(UserEndpoint.GetAll(search, page, pageSize, sortDir, sortColumnName));
            // Uses To rather than ToResult, the same conversion used by the other methods that
            // return response objects such as profiles and tokens.
            return await response.To<PaginatedList<UserResponse>>();
        }

        public async Task<IResult<UserResponse>> GetAsync(int userId)
        {
            var response = await _httpClient.GetAsync(UserEndpoint.Get(userId));
            return await response.ToResult<UserResponse>();
        }

        public async Task<IResult<UserResponse>> GetUserByIdAsync(int userId)
        {
            var response = await _httpClient.GetAsync(UserEndpoint.GetUserById(userId));
            // Reaches the same UserResponse type as GetAsync, but through a different route and
            // the To conversion instead of ToResult.
            return await response.To<UserResponse>();
        }

        public async Task<IResult<string>> DeleteRoleUserByIdAsync(int userId, int roleId)
        {
            // Removes one role from one user; both ids are carried in the route, so the DELETE has
            // no body.
            var response = await _httpClient.DeleteAsync(UserEndpoint.DeleteRoleUserById(userId, roleId));
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> AddRoleByIdAsync(int userId, int roleId)
        {
            // JsonContent.Create serializes the value it is given, so the string "{}" is sent as a
            // quoted JSON string literal, not as an empty JSON object; the ids travel only in the
            // route.
            JsonContent emptyBody = JsonContent.Create("{}");
            var response = await _httpClient.PostAsync(UserEndpoint.AddRoleById(userId, roleId), emptyBody);
            return await response.ToResult<string>();
        }

        public async Task<IResult<ProfileResponse>> GetProfileAsync()
        {
            // string.Format uses UserEndpoint.Profile as the template and the localized "Lan"
            // value as argument {0}; a template without that placeholder would simply ignore the
            // value.
            var response = await _httpClient.GetAsync(
                string.Format(
                    UserEndpoint.Profile,
                    _localizer.GetString("Lan").Value
                    )
                );
            return await response.To<ProfileResponse>();
        }

        /// <summary>
        /// The request object is serialized as the JSON body of the POST to the language-formatted
        /// register route.
        /// </summary>
        public async Task<IResult<RegisterResponse>> RegisterUserAsync(RegisterRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.Register,
                _localizer.GetString("Lan").Value),
                request);
            return await response.To<RegisterResponse>();
        }

        public async Task<IResult<ResendResponse>> ResendAsync(ResendRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.Resend,
                _localizer.GetString("Lan").Value),
                request);
            return await response.To<ResendResponse>();
        }

        /// <summary>
        /// Posts the same ResendRequest type as ResendAsync but to the password-reset route, so the
        /// same payload can serve either flow.
        /// </summary>
        public async Task<IResult<ResendResponse>> ResendCodeResetPasswordAsync(ResendRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.ResendCodeResetPassword,
                _localizer.GetString("Lan").Value),
                request);
            return await response.To<ResendResponse>();
        }

        public async Task<IResult<VerifyResponse>> VerifyAsync(VerifyRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.Verify,
                _localizer.GetString("Lan").Value),
                request);
            return await response.To<VerifyResponse>();
        }

        public async Task<IResult<OTPRequestResponse>> OTPRequestAsync(OTPRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.OTPRequest,
                _localizer.GetString("Lan").Value),
                request);
            return await response.To<OTPRequestResponse>();
        }

        public async Task<IResult<OTPResendResponse>> OTPResendAsync(OTPResendRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.OTPResend,
                _localizer.GetString("Lan").Value),
                request);
            return await response.To<OTPResendResponse>();
        }

        /// <summary>
        /// Returns a TokenWithUserResponse, as RegisterBasicInfoAsync does, so both calls hand the
        /// caller a token together with user data.
        /// </summary>
        public async Task<IResult<TokenWithUserResponse>> OTPVerifyAsync(OTPVerifyRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.OTPVerify,
                _localizer.GetString("Lan").Value),
                request);
            return await response.To<TokenWithUserResponse>();
        }

        public async Task<IResult<TokenWithUserResponse>> RegisterBasicInfoAsync(RegisterBasicInfoRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.RegisterBasicInfo,
                _localizer.GetString("Lan").Value),
                request);
            return await response.To<TokenWithUserResponse>();
        }

        /// <summary>
        /// Sends a PUT to the same Profile route that GetProfileAsync reads with GET; only the HTTP
        /// method distinguishes reading from editing.
        /// </summary>
        public async Task<IResult<string>> EditProfileAsync(ProfileRequest request)
        {
            var response = await _httpClient.PutAsJsonAsync(
                string.Format(
                UserEndpoint.Profile,
                _localizer.GetString("Lan").Value),
                request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> AddUserAsync(AddEditUserRequest request)
        {
            // Unlike the other POST methods, this route is used as is, with no language value
            // formatted into it.
            var response = await _httpClient.PostAsJsonAsync(UserEndpoint.AddUser, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> ConfirmPhoneNumberAsync(ConfirmPhoneNumberRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.ConfirmPhoneNumber,
                _localizer.GetString("Lan").Value),
                request);
            return await response.ToResult<string>();
        }

        /// <summary>
        /// The parameter is named model here, but it is serialized into the JSON body exactly like
        /// the request parameters of the other methods.
        /// </summary>
        public async Task<IResult<ResetPasswordResponse>> GetCodeResetPasswordAsync(GetCodeResetPasswordRequest model)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.GetCodeResetPassword,
                _localizer.GetString("Lan").Value),
                model);
            return await response.To<ResetPasswordResponse>();
        }

        public async Task<IResult<GetResetTokenResponse>> GetResetTokenAsync(GetResetTokenRequest model)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.GetResetToken,
                _localizer.GetString("Lan").Value),
                model);
            return await response.To<GetResetTokenResponse>();
        }

        /// <summary>
        /// Returns the non-generic IResult, so callers get success and message information but no
        /// payload.
        /// </summary>
        public async Task<IResult> ResetPasswordAsync(ResetPasswordRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(
                string.Format(
                UserEndpoint.ResetPassword,
                _localizer.GetString("Lan").Value),
                request);
            return await response.ToResult();
        }

        public async Task<IResult<string>> DeleteAsync(int userId)
        {
            // The user id is carried only in the route; the string result holds whatever message
            // ToResult extracts from the response.
            var response = await _httpClient.DeleteAsync(UserEndpoint.Delete(userId));
            return await response.ToResult<string>();
        }
    }
}
