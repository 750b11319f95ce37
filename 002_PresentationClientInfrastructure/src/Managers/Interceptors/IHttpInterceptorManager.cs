/*
 * Declares hooks into the Toolbelt.Blazor HttpClient interceptor: async handlers for before and
 * after a request is sent, plus methods to register and dispose the event hooks.
 */
using System.Threading.Tasks;
using Toolbelt.Blazor;

namespace Presentation.Client.Infrastructure.Managers.Interceptors
{
    public interface IHttpInterceptorManager : IManager
    {
        void RegisterEvent();

        Task BeforeSendAsync(object sender, HttpClientInterceptorEventArgs e);

        Task OnAfterSendAsync(object sender, HttpClientInterceptorEventArgs e);

        void DisposeEvent();
    }
}
