/*
 * Declares the client-side calls for users. It covers lookup, a sortable paged listing, adding and
 * deleting users, and giving or removing roles. Profile read and edit take no user id. There are
 * also calls for registration with resend and verify, registration of basic info, an OTP request,
 * resend and verify, password reset, and phone-number confirmation.
 */
using System.Threading.Tasks;
using Shared.Requests.Identity;
using Shared.Requests.Identity.OTP;
using Shared.Requests.Identity.Register;
using Shared.Responses.Identity;
using Shared.Responses.Identity.OTP;
using Shared.Responses.Identity.Register;
using Shared.Responses.Identity.ResetPassword;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Identity.Users
{
    public interface IUserManager : IManager
    {
        Task<IResult<UserResponse>> GetUserByIdAsync(int userId);

        /// <summary>
        /// Removing a role and adding one both name the link by a user id and a role id.
        /// </summary>
        Task<IResult<string>> DeleteRoleUserByIdAsync(int userId,int roleId);

        Task<IResult<string>> AddRoleByIdAsync(int userId, int roleId);

        Task<IResult<string>> EditProfileAsync(ProfileRequest request);

        Task<IResult<ProfileResponse>> GetProfileAsync();

        /// <summary>
        /// Page and page size are nullable, and sorting is given as a direction string and a column
        /// name, as in IRoleManager.
        /// </summary>
        Task<IResult<PaginatedList<UserResponse>>> GetAllAsync(string search,int? page, int? pageSize,
            string sortDir, string sortColumnName);

        Task<IResult<ResetPasswordResponse>> GetCodeResetPasswordAsync(GetCodeResetPasswordRequest model);

        Task<IResult<GetResetTokenResponse>> GetResetTokenAsync(GetResetTokenRequest model);

        Task<IResult> ResetPasswordAsync(ResetPasswordRequest request);

        /// <summary>
        /// Has the same signature and result type as GetUserByIdAsync above.
        /// </summary>
        Task<IResult<UserResponse>> GetAsync(int userId);

        Task<IResult<RegisterResponse>> RegisterUserAsync(RegisterRequest request);

        Task<IResult<ResendResponse>> ResendAsync(ResendRequest request);

        /// <summary>
        /// Takes the same ResendRequest and returns the same ResendResponse type as ResendAsync.
        /// </summary>
        Task<IResult<ResendResponse>> ResendCodeResetPasswordAsync(ResendRequest request);

        Task<IResult<VerifyResponse>> VerifyAsync(VerifyRequest request);

        /// <summary>
        /// Returns TokenWithUserResponse, as OTPVerifyAsync does; this is the type that
        /// IAuthenticationManager.LoginByToken accepts.
        /// </summary>
        Task<IResult<TokenWithUserResponse>> RegisterBasicInfoAsync(RegisterBasicInfoRequest request);

        Task<IResult<OTPRequestResponse>> OTPRequestAsync(OTPRequest request);

        Task<IResult<OTPResendResponse>> OTPResendAsync(OTPResendRequest request);

        Task<IResult<TokenWithUserResponse>> OTPVerifyAsync(OTPVerifyRequest request);

        Task<IResult<string>> AddUserAsync(AddEditUserRequest request);

        Task<IResult<string>> ConfirmPhoneNumberAsync(ConfirmPhoneNumberRequest request);
        Task<IResult<string>> DeleteAsync(int userId);
    }
}
