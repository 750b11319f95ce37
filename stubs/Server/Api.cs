/*
 * Every mapped call parses a non-GET body as JSON and takes the user from the sub claim. It then
 * applies the Access check, which gives 401 first and then 403 for staff. Finally it runs the
 * handler inside a lock on the injected Store.
 */
using System.Security.Claims;
using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Maps operations and shapes their answers the way the client's ResultExtensions read them:
/// success is 200 with the bare value, failure is a non-2xx status with {"title","status"}.
/// </summary>
public static class Api
{
    public static void Map(IEndpointRouteBuilder app, string verb, string pattern, Access access, Func<Ctx, IResult> handler)
    {
        app.MapMethods(pattern, new[] { verb }, async (HttpContext http, Store store) =>
        {
            var body = HttpMethods.IsGet(http.Request.Method) ? null : Json.Parse(await new StreamReader(http.Request.Body).ReadToEndAsync());
            var ctx = new Ctx { Http = http, Store = store, Body = body };
            lock (store)
            {
                ctx.User = store.Find("User", int.TryParse(http.User.FindFirstValue("sub"), out var id) ? id : null);
                if (access != Access.Anyone && ctx.User == null)
                {
                    return Fail(401, ctx.T("لطفا دوباره وارد شوید", "Please sign in again"));
                }
                if (access == Access.Staff && !ctx.IsStaff)
                {
                    return Fail(403, ctx.T("دسترسی ندارید", "Access denied"));
                }
                return handler(ctx);
            }
        });
    }

    public static IResult Ok(object value) => Results.Json(value, Json.Web);

    public static IResult Fail(int status, string title) => Results.Json(new { title, status }, Json.Web, statusCode: status);

    public static IResult NotFound(Ctx c) => Fail(404, c.T("یافت نشد", "Not found"));

    /// <summary>A page of the items (page from 1, size 10 unless the query says otherwise).</summary>
    public static IResult Page(Ctx c, IEnumerable<JsonNode> items)
    {
        var all = items.ToList();
        var page = Math.Max(c.QInt("page") ?? 1, 1);
        var size = c.QInt("size") is int s && s > 0 ? s : 10;
        return Ok(new JsonObject
        {
            ["items"] = Json.Array(all.Skip((page - 1) * size).Take(size)),
            ["pageNumber"] = page,
            ["pageSize"] = size,
            ["totalCount"] = all.Count,
            ["totalPages"] = (all.Count + size - 1) / size,
            ["hasPreviousPage"] = page > 1,
            ["hasNextPage"] = page * size < all.Count,
        });
    }
}
