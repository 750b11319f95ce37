using System.Text.Json.Nodes;

namespace Server;

/// <summary>One API call as the handlers see it: query, route values, body and the signed-in user.</summary>
public class Ctx
{
    public HttpContext Http { get; init; }
    public Store Store { get; init; }
    public JsonNode Body { get; init; }
    public JsonObject User { get; set; }

    /// <summary>The body as an object; a body that is not one (such as the string "{}") reads as empty.</summary>
    public JsonObject Obj => Body as JsonObject ?? Json.Obj();

    public string Q(string key) => Http.Request.Query[key].ToString();

    public int? QInt(string key) => int.TryParse(Q(key), out var i) ? i : null;

    public string R(string key) => Http.GetRouteValue(key)?.ToString();

    public int? RInt(string key) => int.TryParse(R(key), out var i) ? i : null;

    public int? Id => RInt("id");

    public string Lan => R("lan") ?? "fa";

    public Tokens Tokens => Http.RequestServices.GetRequiredService<Tokens>();

    public IConfiguration Config => Http.RequestServices.GetRequiredService<IConfiguration>();

    public int UserId => Json.Int(User?["id"]) ?? 0;

    public bool IsStaff => User != null && Users.Permissions(Store, User).Count > 0;

    /// <summary>A text in the caller's language.</summary>
    public string T(string fa, string en) => Lan.Equals("en", StringComparison.OrdinalIgnoreCase) ? en : fa;
}
