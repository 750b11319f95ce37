using System.Text.Json.Nodes;
using static Server.Api;

namespace Server;

/// <summary>
/// The generic in-memory CRUD of a plain resource: List?page&amp;size[&amp;name|Name|filter|field=value]
/// and GET {id} on its read and write bases, POST on the write base (a POST whose body has an
/// existing id updates it), PUT|PATCH {id} and DELETE {id} on the write base. Writes need staff.
/// </summary>
public static class CrudEndpoints
{
    private static readonly string[] NotFilters = { "page", "size", "name", "filter", "dir", "orderby", "force", "lan" };
    private static readonly string[] Secret = { "password", "refreshToken" };

    public static void Map(IEndpointRouteBuilder v1, Resource r)
    {
        foreach (var path in new[] { r.ReadBase, r.WriteBase }.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            Api.Map(v1, "GET", path + "/List", r.ReadAccess, c => Page(c, List(c, r).Select(i => View(r, i))));
            Api.Map(v1, "GET", path + "/{id:int}", r.ReadAccess, c => c.Store.Find(r.Name, c.Id) is JsonObject item ? Ok(View(r, item)) : NotFound(c));
        }
        Api.Map(v1, "POST", r.WriteBase, Access.Staff, c => Save(c, r, c.Store.Find(r.Name, Json.Int(c.Obj["id"]))));
        foreach (var verb in new[] { "PUT", "PATCH" })
        {
            Api.Map(v1, verb, r.WriteBase + "/{id:int}", Access.Staff, c => c.Store.Find(r.Name, c.Id) is JsonObject item ? Save(c, r, item) : NotFound(c));
        }
        Api.Map(v1, "DELETE", r.WriteBase + "/{id:int}", Access.Staff, c =>
        {
            if (c.Store.Find(r.Name, c.Id) is not JsonObject item)
            {
                return NotFound(c);
            }
            if (r.DeleteCheck?.Invoke(item, c) is string error)
            {
                return Fail(400, error);
            }
            c.Store[r.Name].Remove(item);
            r.Deleted?.Invoke(item, c);
            return Ok(c.T("با موفقیت حذف شد", "Deleted"));
        });
    }

    public static JsonObject View(Resource r, JsonObject item) => r.View?.Invoke(item) ?? item.DeepClone().AsObject();

    /// <summary>
    /// The items that match the search text (in any text member) and every other query value
    /// naming a member (text members contain it, others equal it), in id order or by "orderby"/"dir".
    /// </summary>
    public static IEnumerable<JsonObject> List(Ctx c, Resource r)
    {
        var search = new[] { c.Q("name"), c.Q("filter") }.FirstOrDefault(s => !string.IsNullOrWhiteSpace(s))?.Trim();
        var filters = c.Http.Request.Query.Select(q => (q.Key, Value: q.Value.ToString()))
            .Concat(c.Http.Request.RouteValues.Select(v => (v.Key, Value: v.Value?.ToString())))
            .Where(q => !NotFilters.Contains(q.Key, StringComparer.OrdinalIgnoreCase) && !string.IsNullOrWhiteSpace(q.Value)).ToList();
        var items = c.Store[r.Name].Where(i =>
            (search == null || i.Any(p => !Secret.Contains(p.Key) && p.Value is JsonValue v && Json.Str(v).Contains(search, StringComparison.OrdinalIgnoreCase)))
            && filters.All(f => !i.ContainsKey(f.Key) || Matches(i[f.Key], f.Value))
            && (r.Filter?.Invoke(i, c) ?? true));
        var order = c.Q("orderby");
        if (!string.IsNullOrWhiteSpace(order))
        {
            var sorted = items.OrderBy(i => Json.Dec(i[order])).ThenBy(i => Json.Str(i[order]));
            items = c.Q("dir").StartsWith("desc", StringComparison.OrdinalIgnoreCase) ? sorted.Reverse() : sorted;
        }
        return items.ToList();
    }

    private static bool Matches(JsonNode value, string wanted) => value is JsonValue v && v.TryGetValue(out string text)
        ? text.Contains(wanted, StringComparison.OrdinalIgnoreCase)
        : string.Equals(Json.Str(value), wanted, StringComparison.OrdinalIgnoreCase);

    /// <summary>Saves the body (and the route values, such as a ticket id) over the item, or as a new one; answers its id.</summary>
    private static IResult Save(Ctx c, Resource r, JsonObject existing)
    {
        var draft = Json.Merge(existing?.DeepClone().AsObject() ?? Json.Obj(), c.Obj);
        foreach (var (key, value) in c.Http.Request.RouteValues.Where(v => v.Key is not ("lan" or "id")))
        {
            draft[key] = int.TryParse(value?.ToString(), out var number) ? number : value?.ToString();
        }
        if (r.Check?.Invoke(draft, c) is string error)
        {
            return Fail(400, error);
        }
        if (existing == null)
        {
            return Ok(Json.Int(c.Store.Add(r.Name, draft)["id"]));
        }
        draft["id"] = Json.Copy(existing["id"]);
        var list = c.Store[r.Name];
        list[list.IndexOf(existing)] = draft;
        return Ok(Json.Int(draft["id"]));
    }
}
