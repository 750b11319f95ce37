using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;

namespace Presentation.Client.Infrastructure.Authentication
{
    /// <summary>
    /// The signed-in user is read from the claims of the token kept in local storage under
    /// "authToken"; without a token the user is anonymous. The token is also sent as the Bearer
    /// header of every later request.
    /// </summary>
    public class BlazorHeroStateProvider : AuthenticationStateProvider
    {
        public const string TokenKey = "authToken";
        public const string RefreshTokenKey = "refreshToken";

        private readonly HttpClient _httpClient;
        private readonly ILocalStorageService _localStorage;

        public BlazorHeroStateProvider(HttpClient httpClient, ILocalStorageService localStorage)
        {
            _httpClient = httpClient;
            _localStorage = localStorage;
        }

        public void StateChanged() => NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());

        public async Task<ClaimsPrincipal> GetAuthenticationStateProviderUserAsync()
            => (await GetAuthenticationStateAsync()).User;

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            var token = await _localStorage.GetItemAsync<string>(TokenKey);
            if (string.IsNullOrWhiteSpace(token))
            {
                _httpClient.DefaultRequestHeaders.Authorization = null;
                return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
            }
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(GetClaimsFromJwt(token), "jwt")));
        }

        /// <summary>
        /// Reads the payload of a JWT; a claim holding an array gives one claim for each item.
        /// "role" and "name" become the standard role and name claims.
        /// </summary>
        public static IEnumerable<Claim> GetClaimsFromJwt(string jwt)
        {
            var payload = jwt.Split('.')[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            var values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(Convert.FromBase64String(payload));
            foreach (var (key, value) in values)
            {
                var type = key switch { "role" => ClaimTypes.Role, "name" => ClaimTypes.Name, _ => key };
                if (value.ValueKind == JsonValueKind.Array)
                {
                    foreach (var item in value.EnumerateArray())
                    {
                        yield return new Claim(type, item.ToString());
                    }
                }
                else
                {
                    yield return new Claim(type, value.ToString());
                }
            }
        }
    }
}
