// Stand-in for the Toolbelt.Blazor.HttpClientInterceptor package, which the NuGet registry here
// does not serve: only what the client calls.
namespace Toolbelt.Blazor
{
    /// <summary>
    /// Raises its events around every request sent through an HttpClient built on
    /// <see cref="HttpClientInterceptorHandler"/>.
    /// </summary>
    public class HttpClientInterceptor
    {
        public event Func<object, HttpClientInterceptorEventArgs, Task> BeforeSendAsync;
        public event Func<object, HttpClientInterceptorEventArgs, Task> AfterSendAsync;

        internal static async Task RaiseAsync(Func<object, HttpClientInterceptorEventArgs, Task> handlers, object sender, HttpClientInterceptorEventArgs e)
        {
            if (handlers == null)
            {
                return;
            }
            foreach (Func<object, HttpClientInterceptorEventArgs, Task> handler in handlers.GetInvocationList())
            {
                await handler(sender, e);
            }
        }

        internal Task OnBeforeSendAsync(HttpClientInterceptorEventArgs e) => RaiseAsync(BeforeSendAsync, this, e);
        internal Task OnAfterSendAsync(HttpClientInterceptorEventArgs e) => RaiseAsync(AfterSendAsync, this, e);
    }
}
