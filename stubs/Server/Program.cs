// Stand-in for the backend API of the exhibition and events site, which cannot be had here.
// Written from the Blazor client's calls only (Routes, Managers, pages): every operation does its
// real work on data kept in memory (seeded from Data/seed.json, lost at exit). It also hosts the
// client's files, so `dotnet run --project stubs/Server` serves the whole site on
// http://localhost:5080 (the "Urls" setting). One-time codes are printed on this console, as the
// SMS gateway would send them; the bank page always answers unpaid.
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http.Features;
using Server;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.WebHost.ConfigureKestrel(o => o.Limits.MaxRequestBodySize = 600L * 1024 * 1024);
builder.Services.Configure<FormOptions>(o => o.MultipartBodyLengthLimit = 600L * 1024 * 1024);
builder.Services.AddCors();
builder.Services.AddSingleton(new Store(Path.Combine(AppContext.BaseDirectory, "Data", "seed.json")));
builder.Services.AddSingleton<Tokens>();

var app = builder.Build();
var store = app.Services.GetRequiredService<Store>();
var tokens = app.Services.GetRequiredService<Tokens>();
AddAdmin(store, app.Configuration.GetSection("Admin"));

// Hosts in the client are joined to paths with a slash of their own ("host/" + "/uploads/a.png").
app.Use((http, next) =>
{
    http.Request.Path = new PathString(Regex.Replace(http.Request.Path.Value ?? "", "/{2,}", "/"));
    return next(http);
});
app.UseCors(cors => cors.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod());
app.Use((http, next) =>
{
    var header = http.Request.Headers.Authorization.ToString();
    if (header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && tokens.Read(header[7..].Trim()) is { } user)
    {
        http.User = user;
    }
    return next(http);
});
app.UseBlazorFrameworkFiles();
app.UseStaticFiles();
var uploads = Directory.CreateTempSubdirectory("expo-uploads-").FullName;
FileEndpoints.Serve(app, uploads);
app.UseRouting();

var v1 = app.MapGroup("/v1/{lan}");
foreach (var resource in Resources.All(store))
{
    CrudEndpoints.Map(v1, resource);
}
CrudEndpoints.Map(v1, new Resource("MeetingHallRoom", "/Admin/Meeting/Hall/Room/{hallId:int}/Room", "/Admin/Meeting/Hall/Room/{hallId:int}/Room"));
AuthEndpoints.Map(v1, app);
BoothEndpoints.Map(v1);
PaymentEndpoints.Map(v1, app);
FormEndpoints.Map(v1);
MeetingEndpoints.Map(v1);
PeopleEndpoints.Map(v1);
DashboardEndpoints.Map(app);
FileEndpoints.Map(app, v1, uploads);
app.Map("/v1/{**rest}", (HttpContext http) => Api.Fail(404, "Not found: " + http.Request.Path));
app.Map("/api/{**rest}", (HttpContext http) => Api.Fail(404, "Not found: " + http.Request.Path));
app.MapFallbackToFile("index.html");

app.Run();

// The admin account of the settings (mobile, password, names), with role Admin.
static void AddAdmin(Store store, IConfigurationSection admin)
{
    if (string.IsNullOrWhiteSpace(admin["Mobile"]))
    {
        return;
    }
    var user = Users.ByMobile(store, admin["Mobile"]) ?? Users.Create(store, admin["Mobile"]);
    user["password"] = admin["Password"];
    user["fullName_Fa"] = admin["FullName_Fa"];
    user["fullName_En"] = admin["FullName_En"];
    user["roles"] = Json.Array(store["Role"].Where(r => Json.Str(r["name"]) == "Admin").Select(r => Json.Int(r["id"]).Value));
}

public partial class Program { }
