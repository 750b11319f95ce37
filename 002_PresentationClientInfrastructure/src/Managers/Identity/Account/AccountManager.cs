/*
 * Sends account changes for a user through the injected HttpClient. Each method makes one request
 * and converts the reply into an IResult with the shared response extensions.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Identity;
using Shared.Wrapper;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Infrastructure.Managers.Identity.Account;
public class AccountManager : IAccountManager
{
    private readonly HttpClient _httpClient;

    public AccountManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult> ChangePasswordAsync(ChangePasswordRequest model)
    {
        var response = await _httpClient.PutAsJsonAsync(AccountEndpoint.ChangePassword, model);
        // The untyped ToResult is used here because both the password and the profile updates hand
        // back a plain IResult with no data.
        return await response.ToResult();
    }

    public async Task<IResult> UpdateProfileAsync(UpdateProfileRequest model)
    {
        var response = await _httpClient.PutAsJsonAsync(AccountEndpoint.UpdateProfile, model);
        return await response.ToResult();
    }

    public async Task<IResult<string>> GetProfilePictureAsync(string userId)
    {
        var response = await _httpClient.GetAsync(AccountEndpoint.GetProfilePicture(userId));
        // The picture is read back as a string payload inside the result.
        return await response.ToResult<string>();
    }

    public async Task<IResult> UpdateProfilePictureAsync(UpdateProfilePictureRequest request, string userId)
    {
        // Posts the request body to the same userId route that GetProfilePictureAsync reads with
        // GET.
        var response = await _httpClient.PostAsJsonAsync(AccountEndpoint.GetProfilePicture(userId), request);
        return await response.ToResult();
    }
}
