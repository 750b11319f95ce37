using System.Text;
using System.Text.Json.Nodes;
using Microsoft.Extensions.FileProviders;
using static Server.Api;

namespace Server;

/// <summary>
/// Uploads (multipart part "files", kept in a temporary folder of this run and served back under
/// /uploads) and the CSV exports of booths, users and a form's submissions.
/// </summary>
public static class FileEndpoints
{
    /// <summary>Serves the folder's files under /uploads; call it before routing.</summary>
    public static void Serve(WebApplication app, string folder)
        => app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(folder), RequestPath = "/uploads", ServeUnknownFileTypes = true });

    public static void Map(IEndpointRouteBuilder app, IEndpointRouteBuilder v1, string folder)
    {
        v1.MapPost("/Upload", async Task<IResult> (HttpContext http) => Results.Json(await Save(http, folder), Json.Web)).DisableAntiforgery();
        app.MapPost("/filesave", async Task<IResult> (HttpContext http) =>
        {
            var saved = (await Save(http, folder)).FirstOrDefault() as JsonObject;
            return Results.Json(new JsonObject { ["uploaded"] = saved != null ? 1 : 0, ["fileName"] = Json.Copy(saved?["fileName"]), ["url"] = Json.Copy(saved?["url"]) }, Json.Web);
        }).DisableAntiforgery();

        Api.Map(v1, "GET", "/Admin/Export/Booth/List", Access.Staff, c => Csv("Booths.csv",
            new[] { "Id", "Name_Fa", "Name_En", "BoothType", "RentOption", "State", "Owner", "Mobile", "Email", "Phone", "RegisterDate", "FinalMeter", "FinalPrice", "Location" },
            c.Store["Booth"].Select(b => Booths.View(c.Store, b)).Select(b => new[]
            {
                Json.Str(b["id"]), Json.Str(b["name_Fa"]), Json.Str(b["name_En"]), Json.Str(c.Store.Find("BoothType", Json.Int(b["boothType"]))?["title_Fa"]),
                Json.Str(b["rentOption"]?["name_Fa"]), Json.Str(b["state"]), Json.Str(b["owner"]?["fullName_Fa"]), Json.Str(b["owner"]?["userName"]),
                Json.Str(b["email"]), Json.Str(b["phone"]), Json.Str(b["registerDate"]), Json.Str(b["finalMeter"]), Json.Str(b["finalPrice"]), Json.Str(b["location"]),
            })));
        Api.Map(v1, "GET", "/Admin/Export/User/List", Access.Staff, c => Csv("Users.csv",
            new[] { "Id", "UserName", "FullName_Fa", "FullName_En", "Email", "Roles", "RegisterDate" },
            c.Store["User"].Select(u => new[]
            {
                Json.Str(u["id"]), Json.Str(u["userName"]), Json.Str(u["fullName_Fa"]), Json.Str(u["fullName_En"]), Json.Str(u["email"]),
                string.Join(" ", Users.Roles(c.Store, u)), Json.Str(u["registerDate"]),
            })));
        Api.Map(v1, "GET", "/Admin/Export/SubmitFormById/{formId:int}", Access.Staff, c =>
        {
            if (c.Store.Find("Form", c.RInt("formId")) is not JsonObject form)
            {
                return NotFound(c);
            }
            var inputs = (Resources.Form(c.Store, form)["inputs"] as JsonArray).OfType<JsonObject>().ToList();
            return Csv("Users.csv",
                new[] { "Id", "UserName", "FullName", "CreateDate" }.Concat(inputs.Select(i => Json.Str(i["name_Fa"]))),
                c.Store["Submit"].Where(s => Json.Int(s["formId"]) == Json.Int(form["id"])).Select(s => FormEndpoints.View(c, s)).Select(s => new[]
                {
                    Json.Str(s["id"]), Json.Str(s["user"]?["userName"]), Json.Str(s["user"]?["fullName_Fa"]), Json.Str(s["createDate"]),
                }.Concat((s["inputs"] as JsonArray).Select(i => Json.Str(i?["value"])))));
        });
    }

    /// <summary>Saves each file of the multipart body; answers [{fileName, storedFileName, url, uploaded, errorCode}].</summary>
    private static async Task<JsonArray> Save(HttpContext http, string folder)
    {
        var results = new JsonArray();
        if (!http.Request.HasFormContentType)
        {
            return results;
        }
        foreach (var file in (await http.Request.ReadFormAsync()).Files)
        {
            var result = new JsonObject { ["fileName"] = file.FileName, ["uploaded"] = file.Length > 0, ["errorCode"] = file.Length > 0 ? 0 : 1 };
            if (file.Length > 0)
            {
                var name = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName).ToLowerInvariant();
                await using (var stream = File.Create(Path.Combine(folder, name)))
                {
                    await file.CopyToAsync(stream);
                }
                result["storedFileName"] = "/uploads/" + name;
                result["url"] = "/uploads/" + name;
            }
            results.Add(result);
        }
        return results;
    }

    /// <summary>A CSV file (UTF-8 with BOM, so spreadsheet programs read Persian text).</summary>
    private static IResult Csv(string name, IEnumerable<string> header, IEnumerable<IEnumerable<string>> rows)
    {
        static string Cell(string value) => "\"" + (value ?? "").Replace("\"", "\"\"") + "\"";
        var text = string.Join("\r\n", new[] { header }.Concat(rows).Select(row => string.Join(",", row.Select(Cell))));
        return Results.File(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(text)).ToArray(), "text/csv", name);
    }
}
