/*
 * Adds a bearer token to outgoing HTTP requests through the shared HttpClientInterceptor.
 * RegisterEvent subscribes BeforeSendAsync and DisposeEvent unsubscribes it, so requests get a
 * token only between those two calls. For each request outside auth paths, it awaits
 * TryRefreshToken and sets the Authorization header from the result.
 */
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Components;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Toolbelt.Blazor;

namespace Presentation.Client.Infrastructure.Managers.Interceptors;

/// <summary>
/// Before each request but the sign-in ones, refreshes a token about to run out and sends it;
/// when the refresh is refused the user is signed out and sent to the sign-in page.
/// </summary>
public class HttpInterceptorManager : IHttpInterceptorManager
{
    private readonly HttpClientInterceptor _interceptor;
    private readonly IAuthenticationManager _authenticationManager;
    private readonly NavigationManager _navigationManager;

    public HttpInterceptorManager(HttpClientInterceptor interceptor, IAuthenticationManager authenticationManager, NavigationManager navigationManager)
    {
        _interceptor = interceptor;
        _authenticationManager = authenticationManager;
        _navigationManager = navigationManager;
    }

    public void RegisterEvent()
    {
        // Removing first means repeated calls still leave a single subscription; removing a
        // handler that is not attached does nothing.
        _interceptor.BeforeSendAsync -= BeforeSendAsync;
        _interceptor.BeforeSendAsync += BeforeSendAsync;
    }

    public async Task BeforeSendAsync(object sender, HttpClientInterceptorEventArgs e)
    {
        // The match ignores case and needs slashes on both sides: /v1/fa/Auth/Token returns here,
        // but a path ending in /Auth does not.
        if (e.Request.RequestUri.AbsolutePath.Contains("/Auth/", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }
        try
        {
            var token = await _authenticationManager.TryRefreshToken();
            // A null or empty token leaves any existing Authorization header as it was.
            if (!string.IsNullOrEmpty(token))
            {
                e.Request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
        }
        catch (ApplicationException)
        {
            // Only ApplicationException is handled here; any other exception from the refresh
            // reaches whoever raised the event.
            await _authenticationManager.Logout();
            _navigationManager.NavigateTo("/login");
        }
    }

    public Task OnAfterSendAsync(object sender, HttpClientInterceptorEventArgs e) => Task.CompletedTask;

    public void DisposeEvent() => _interceptor.BeforeSendAsync -= BeforeSendAsync;
}
