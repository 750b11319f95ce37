using System.Text.Json.Nodes;
using static Server.Api;

namespace Server;

/// <summary>
/// The admin dashboard's figures (api/v1/dashboard, beside the client's base address): users,
/// booths by state and invoices by status, each as {title_Fa, title_En, value}.
/// </summary>
public static class DashboardEndpoints
{
    private static readonly (int Status, string Fa, string En)[] Invoices =
    {
        (Payments.Created, "صورتحساب های صادر شده", "Created invoices"),
        (Payments.Pending, "صورتحساب های در بانک", "Invoices at the bank"),
        (Payments.Failed, "صورتحساب های ناموفق", "Failed invoices"),
        (Payments.Paid, "صورتحساب های پرداخت شده", "Paid invoices"),
    };

    public static void Map(IEndpointRouteBuilder root) => Api.Map(root, "GET", "/api/v1/dashboard", Access.Staff, c => Ok(Json.Array(
        new[] { Figure("کاربران", "Users", c.Store["User"].Count) }
            .Concat(c.Store["Booth"].GroupBy(b => Json.Int(b["state"]) ?? 0).OrderBy(g => g.Key)
                .Select(g => Figure($"غرفه ها در مرحله {g.Key}", $"Booths in state {g.Key}", g.Count())))
            .Concat(Invoices.Select(i => Figure(i.Fa, i.En, c.Store["Invoice"].Count(v => Json.Int(v["statusId"]) == i.Status)))))));

    private static JsonNode Figure(string fa, string en, int value) => new JsonObject { ["title_Fa"] = fa, ["title_En"] = en, ["value"] = value };
}
