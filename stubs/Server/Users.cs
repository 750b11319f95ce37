using System.Text.Json.Nodes;

namespace Server;

/// <summary>Users, their roles and permissions, and the views of a user the client reads.</summary>
public static class Users
{
    /// <summary>"09121234567", "9121234567", "989121234567", "+9809…" and Persian digits all give "+989121234567".</summary>
    public static string Normalize(string mobile)
    {
        if (string.IsNullOrWhiteSpace(mobile))
        {
            return null;
        }
        var digits = new string(mobile.Select(ch => ch is >= '۰' and <= '۹' ? (char)('0' + ch - '۰') : ch is >= '٠' and <= '٩' ? (char)('0' + ch - '٠') : ch).Where(char.IsAsciiDigit).ToArray());
        digits = digits.StartsWith("0098") ? digits[2..] : digits;
        digits = digits.StartsWith("9809") ? "98" + digits[3..] : digits.StartsWith("09") ? "98" + digits[1..] : digits.Length == 10 && digits.StartsWith('9') ? "98" + digits : digits;
        return digits.Length == 0 ? null : "+" + digits;
    }

    /// <summary>The mobile as written at home ("0912…"), kept so that admin searches find it.</summary>
    public static string Local(JsonObject user) => Json.Str(user["userName"]) is string name && name.StartsWith("98") ? "0" + name[2..] : null;

    public static JsonObject ByMobile(Store store, string mobile)
    {
        var normal = Normalize(mobile);
        return normal == null ? null : store["User"].FirstOrDefault(u => Json.Str(u["mobile"]) == normal);
    }

    /// <summary>A new user with role Basic; the user name is the mobile without "+".</summary>
    public static JsonObject Create(Store store, string mobile)
    {
        var basic = store["Role"].FirstOrDefault(r => Json.Str(r["name"]) == "Basic");
        var user = Json.Obj();
        user["mobile"] = Normalize(mobile);
        user["userName"] = Normalize(mobile).TrimStart('+');
        user["localMobile"] = Local(user);
        user["roles"] = Json.Array(basic == null ? new List<int>() : new List<int> { Json.Int(basic["id"]).Value });
        user["tickets"] = new JsonArray();
        user["registerDate"] = Json.Now();
        return store.Add("User", user);
    }

    public static List<JsonObject> RoleObjects(Store store, JsonObject user)
        => Json.Ints(user["roles"]).Select(id => store.Find("Role", id)).Where(r => r != null).ToList();

    public static List<string> Roles(Store store, JsonObject user) => RoleObjects(store, user).Select(r => Json.Str(r["name"])).ToList();

    /// <summary>Role "Admin" holds every permission; another role holds those it lists.</summary>
    public static List<string> Permissions(Store store, JsonObject user)
        => RoleObjects(store, user)
            .SelectMany(r => Json.Str(r["name"]) == "Admin" ? store["Permission"].Select(p => p["name"]) : r["permissions"]?.AsArray() ?? new JsonArray())
            .Select(Json.Str).Distinct().ToList();

    public static string FullName(JsonObject user) => Json.Str(user?["fullName_Fa"]) ?? Json.Str(user?["fullName_En"]);

    /// <summary>The user as UserResponse: without password or refresh token, with roles and tickets.</summary>
    public static JsonObject View(Store store, JsonObject user)
    {
        var view = Json.Merge(Json.Obj(), user);
        view["id"] = Json.Copy(user["id"]);
        view.Remove("password");
        view.Remove("refreshToken");
        view["phoneNumber"] = Json.Str(user["userName"]);
        view["roles"] = Json.Array(RoleObjects(store, user).Select(r => new JsonObject { ["id"] = Json.Copy(r["id"]), ["name"] = Json.Copy(r["name"]) }));
        view["ticket"] = Json.Array(Json.Ints(user["tickets"]).Select(id => store.Find("Ticket", id)).Where(t => t != null));
        view["profile"] ??= new JsonObject { ["interests"] = new JsonArray() };
        return view;
    }

    /// <summary>The short form used inside other answers (booth owner, exhibitor, submitter).</summary>
    public static JsonObject Brief(JsonObject user) => user == null ? null : new JsonObject
    {
        ["id"] = Json.Copy(user["id"]),
        ["userName"] = Json.Copy(user["userName"]),
        ["phoneNumber"] = Json.Copy(user["userName"]),
        ["fullName_Fa"] = Json.Copy(user["fullName_Fa"]),
        ["fullName_En"] = Json.Copy(user["fullName_En"]),
        ["firstName"] = Json.Copy(user["firstName"]),
        ["lastName"] = Json.Copy(user["lastName"]),
        ["email"] = Json.Copy(user["email"]),
        ["avatar"] = Json.Copy(user["avatar"]),
    };
}
