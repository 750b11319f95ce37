// Stand-in for the Toolbelt.Blazor.HttpClientInterceptor package, which the NuGet registry here
// does not serve: only what the client calls.
namespace Toolbelt.Blazor
{
    public class HttpClientInterceptorHandler : DelegatingHandler
    {
        private readonly HttpClientInterceptor _interceptor;

        public HttpClientInterceptorHandler(HttpClientInterceptor interceptor, HttpMessageHandler innerHandler) : base(innerHandler)
        {
            _interceptor = interceptor;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            await _interceptor.OnBeforeSendAsync(new HttpClientInterceptorEventArgs(request, null));
            var response = await base.SendAsync(request, cancellationToken);
            await _interceptor.OnAfterSendAsync(new HttpClientInterceptorEventArgs(request, response));
            return response;
        }
    }
}
