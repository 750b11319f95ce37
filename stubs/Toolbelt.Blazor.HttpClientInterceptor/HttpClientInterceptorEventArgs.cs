// Stand-in for the Toolbelt.Blazor.HttpClientInterceptor package, which the NuGet registry here
// does not serve: only what the client calls.
namespace Toolbelt.Blazor
{
    public class HttpClientInterceptorEventArgs : EventArgs
    {
        public HttpClientInterceptorEventArgs(HttpRequestMessage request, HttpResponseMessage response)
        {
            Request = request;
            Response = response;
        }

        public HttpRequestMessage Request { get; }
        public HttpResponseMessage Response { get; }
    }
}
