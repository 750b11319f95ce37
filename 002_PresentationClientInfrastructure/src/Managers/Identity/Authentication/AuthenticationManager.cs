/*
 * Handles sign-in, sign-out and token refresh, keeping local storage, the HttpClient's Bearer
 * header and the state provider in step. Login posts the credentials and, on success, hands the
 * answer to LoginByToken. LoginByToken stores the token, refresh token and user, sets the header
 * and raises a state change. Logout removes those three keys and clears the header.
 * TryRefreshToken reads the stored token's expiry and calls RefreshToken when under a minute is
 * left; RefreshToken replaces both tokens and the header.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Claims;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Identity;
using Shared.Resources;
using Shared.Responses.Identity;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Identity.Authentication;

/// <summary>
/// Keeps the token, the refresh token and the signed-in user ("user") in local storage, and tells
/// the state provider when they change.
/// </summary>
public class AuthenticationManager : IAuthenticationManager
{
    private readonly HttpClient _httpClient;
    private readonly ILocalStorageService _localStorage;
    /// <summary>
    /// At runtime this must be a BlazorHeroStateProvider, because LoginByToken and Logout cast it;
    /// the service registration forwards that type.
    /// </summary>
    private readonly AuthenticationStateProvider _authenticationStateProvider;
    private readonly IStringLocalizer<CMSResource> _localizer;

    public AuthenticationManager(HttpClient httpClient, ILocalStorageService localStorage, AuthenticationStateProvider authenticationStateProvider, IStringLocalizer<CMSResource> localizer)
    {
        _httpClient = httpClient;
        _localStorage = localStorage;
        _authenticationStateProvider = authenticationStateProvider;
        _localizer = localizer;
    }

    public async Task<ClaimsPrincipal> CurrentUser()
        => (await _authenticationStateProvider.GetAuthenticationStateAsync()).User;

    public async Task<IResult> Login(TokenRequest model)
    {
        // TokenEndpoint.Get is used as a format string, and the localized "Lan" value fills its
        // placeholder.
        var response = await _httpClient.PostAsJsonAsync(string.Format(TokenEndpoint.Get, _localizer["Lan"].Value), model);
        var result = await response.To<TokenWithUserResponse>();
        if (result.Succeeded)
        {
            await LoginByToken(result.Data);
        }
        // The result is returned unchanged, so a failure's title reaches the login page.
        return result;
    }

    /// <summary>
    /// Also usable on its own with a token answer obtained elsewhere; it always reports success.
    /// </summary>
    public async Task<IResult> LoginByToken(TokenWithUserResponse result)
    {
        await _localStorage.SetItemAsync(BlazorHeroStateProvider.TokenKey, result.Token);
        await _localStorage.SetItemAsync(BlazorHeroStateProvider.RefreshTokenKey, result.RefreshToken);
        await _localStorage.SetItemAsync("user", result.User);
        // The header is set at once, so requests made right after sign-in carry it before the
        // provider re-reads storage.
        _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.Token);
        ((BlazorHeroStateProvider)_authenticationStateProvider).StateChanged();
        return new Result { Succeeded = true };
    }

    public async Task<IResult> Logout()
    {
        await _localStorage.RemoveItemAsync(BlazorHeroStateProvider.TokenKey);
        await _localStorage.RemoveItemAsync(BlazorHeroStateProvider.RefreshTokenKey);
        await _localStorage.RemoveItemAsync("user");
        // Clearing the header means later requests go out anonymous even before the provider's
        // state change runs.
        _httpClient.DefaultRequestHeaders.Authorization = null;
        ((BlazorHeroStateProvider)_authenticationStateProvider).StateChanged();
        return new Result { Succeeded = true };
    }

    /// <summary>Trades the stored refresh token for a new token; throws when it is refused.</summary>
    public async Task<string> RefreshToken()
    {
        var token = await _localStorage.GetItemAsync<string>(BlazorHeroStateProvider.TokenKey);
        var refreshToken = await _localStorage.GetItemAsync<string>(BlazorHeroStateProvider.RefreshTokenKey);
        // The current token and the refresh token are sent together in the TokenWithUserResponse
        // shape.
        var response = await _httpClient.PostAsJsonAsync(TokenEndpoint.Refresh, new TokenWithUserResponse { Token = token, RefreshToken = refreshToken });
        var result = await response.To<TokenWithUserResponse>();
        if (!result.Succeeded)
        {
            // A refused refresh throws with the server's title, so callers must handle the
            // exception.
            throw new ApplicationException(result.Title);
        }
        // Only the two tokens and the header change here. The stored user is kept and no state
        // change is raised.
        await _localStorage.SetItemAsync(BlazorHeroStateProvider.TokenKey, result.Data.Token);
        await _localStorage.SetItemAsync(BlazorHeroStateProvider.RefreshTokenKey, result.Data.RefreshToken);
        _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.Data.Token);
        return result.Data.Token;
    }

    /// <summary>Refreshes the token when it runs out within a minute; returns the token to send.</summary>
    public async Task<string> TryRefreshToken()
    {
        var token = await _localStorage.GetItemAsync<string>(BlazorHeroStateProvider.TokenKey);
        if (string.IsNullOrEmpty(token))
        {
            // With no token stored, the null or empty value is returned as is and no call is made.
            return token;
        }
        var expiry = new JwtSecurityTokenHandler().ReadJwtToken(token).ValidTo;
        // ValidTo is in UTC. For example, expiry at 12:00:30 with now at 11:59:45 leaves 45
        // seconds, which is at most a minute, so it refreshes. An already expired token gives a
        // negative gap and refreshes too.
        return expiry - DateTime.UtcNow <= TimeSpan.FromMinutes(1) ? await RefreshToken() : token;
    }
}
