/*
 * Registers every service the client pages inject, in one call made from Program. It keeps the
 * backend address in Url.CoreApi without a trailing slash, and gives each scoped HttpClient that
 * address plus one slash. The single scoped BlazorHeroStateProvider is also exposed as
 * AuthenticationStateProvider. Managers are found by reflection over the IManager assembly.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Routes;
using Toolbelt.Blazor;

namespace Presentation.Client.Infrastructure.Extensions
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers what the pages inject: the HttpClient to the backend at <paramref name="coreApi"/>
        /// (sent through the interceptor and then <paramref name="handler"/>), local storage,
        /// localization, authorization, the state provider and every manager.
        /// </summary>
        public static IServiceCollection AddClientInfrastructure(this IServiceCollection services, string coreApi, Func<HttpMessageHandler> handler)
        {
            Url.CoreApi = coreApi.TrimEnd('/');
            services.AddLocalization();
            services.AddAuthorizationCore();
            services.AddBlazoredLocalStorage();
            services.AddScoped<HttpClientInterceptor>();
            // handler is invoked for each HttpClient built, which is once per scope, and sits
            // behind the interceptor handler.
            services.AddScoped(sp => new HttpClient(new HttpClientInterceptorHandler(sp.GetRequiredService<HttpClientInterceptor>(), handler()))
            {
                BaseAddress = new Uri(Url.CoreApi + "/")
            });
            services.AddScoped<BlazorHeroStateProvider>();
            // Forwarding makes both types resolve to the same scoped instance;
            // AuthenticationManager casts the base type back to BlazorHeroStateProvider.
            services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<BlazorHeroStateProvider>());
            services.AddScoped<PreferenceManager>();
            foreach (var type in typeof(IManager).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(IManager).IsAssignableFrom(t)))
            {
                // Each concrete class implementing IManager is registered under each of its
                // interfaces that extend IManager, but not under IManager itself. For example,
                // BootcampRegistrationManager is resolvable only as IBootcampRegistrationManager.
                foreach (var contract in type.GetInterfaces().Where(i => i != typeof(IManager) && typeof(IManager).IsAssignableFrom(i)))
                {
                    services.AddScoped(contract, type);
                }
            }
            return services;
        }
    }
}
