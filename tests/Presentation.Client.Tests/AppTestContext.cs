extern alias server;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Shared.Requests.Identity;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Presentation.Client.Tests;

/// <summary>
/// Renders the app's pages with the services its Program registers, against the stand-in
/// backend run in this process. The backend keeps its data for the whole run, so each test
/// makes names of its own.
/// </summary>
public class AppTestContext : BunitContext
{
    public static readonly WebApplicationFactory<server::Program> Backend = new();
    public const string AdminMobile = "+989000000000";
    public const string AdminPassword = "Admin@12345";

    public MemoryLocalStorage LocalStorage { get; } = new();

    public AppTestContext()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddClientInfrastructure("http://localhost", () => Backend.Server.CreateHandler());
        Services.AddSingleton<ILocalStorageService>(LocalStorage);
    }

    public T Get<T>() => Services.GetRequiredService<T>();

    public async Task SignInAsAdminAsync()
    {
        var result = await Get<IAuthenticationManager>().Login(new TokenRequest { Mobile = AdminMobile, Password = AdminPassword });
        Assert.True(result.Succeeded, result.Title);
    }

    /// <summary>Uploads a small image through the form's file input of that position and waits for its preview.</summary>
    public static void Upload<T>(IRenderedComponent<T> cut, int index = 0) where T : class, IComponent
    {
        var images = cut.FindAll("img").Count;
        cut.FindComponents<InputFile>()[index].UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 1, 2, 3 }, "a.png", contentType: "image/png"));
        cut.WaitForAssertion(() => Assert.True(cut.FindAll("img").Count > images), TimeSpan.FromSeconds(10));
    }

    /// <summary>A text unique to one test run, for names the test looks for afterwards.</summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];
}
