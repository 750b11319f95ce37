/*
 * Declares the client-side calls for account changes. Password change and profile update return a
 * plain IResult, while the profile picture is read as a string and updated for a given user id.
 */
using System.Threading.Tasks;
using Shared.Requests.Identity;
using Shared.Responses.Identity;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Identity.Account
{
    public interface IAccountManager : IManager
    {
        Task<IResult> ChangePasswordAsync(ChangePasswordRequest model);

        Task<IResult> UpdateProfileAsync(UpdateProfileRequest model);

        Task<IResult<string>> GetProfilePictureAsync(string userId);

        Task<IResult> UpdateProfilePictureAsync(UpdateProfilePictureRequest request, string userId);
    }
}
