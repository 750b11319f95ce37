using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// A plain resource of the generic store: its collection, the base path it is read from and the
/// one it is written to (writes need staff; reads need ReadAccess, anyone by default), and optional hooks: the view the client reads, an extra list filter, a
/// check run before saving (returns the error text, or null), one run before deleting (the same) and a step run after deleting.
/// </summary>
public record Resource(string Name, string ReadBase, string WriteBase)
{
    public Access ReadAccess { get; init; } = Access.Anyone;
    public Func<JsonObject, JsonObject> View { get; init; }
    public Func<JsonObject, Ctx, bool> Filter { get; init; }
    public Func<JsonObject, Ctx, string> Check { get; init; }
    public Func<JsonObject, Ctx, string> DeleteCheck { get; init; }
    public Action<JsonObject, Ctx> Deleted { get; init; }
}
