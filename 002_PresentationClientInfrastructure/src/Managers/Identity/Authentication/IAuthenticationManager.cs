/*
 * Declares the client-side calls for signing in and out. Login takes either a TokenRequest or a
 * TokenWithUserResponse, the two refresh calls return strings, and CurrentUser returns a
 * ClaimsPrincipal.
 */
using System.Security.Claims;
using System.Threading.Tasks;
using Shared.Requests.Identity;
using Shared.Responses.Identity;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Identity.Authentication
{
    public interface IAuthenticationManager : IManager
    {
        Task<IResult> LoginByToken(TokenWithUserResponse result);

        Task<IResult> Login(TokenRequest model);

        Task<IResult> Logout();

        Task<string> RefreshToken();

        Task<string> TryRefreshToken();

        Task<ClaimsPrincipal> CurrentUser();
    }
}
