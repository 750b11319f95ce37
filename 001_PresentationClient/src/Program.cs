/*
 * Starts the WebAssembly client. The backend address is "Url:CoreApi" from configuration, or the
 * app's own base address when that is missing. The culture is read from JavaScript and applied
 * before the host runs.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.JSInterop;
using Presentation.Client;
using Presentation.Client.Infrastructure.Extensions;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");
builder.Services.AddClientInfrastructure(builder.Configuration["Url:CoreApi"] ?? builder.HostEnvironment.BaseAddress, () => new HttpClientHandler());

var host = builder.Build();
var culture = await host.Services.GetRequiredService<IJSRuntime>().InvokeAsync<string>("blazorCulture.get");
// A null or empty culture falls back to fa-IR; both the formatting culture and the UI culture get
// the same value.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(string.IsNullOrEmpty(culture) ? "fa-IR" : culture);
await host.RunAsync();
