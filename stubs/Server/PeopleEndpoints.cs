using System.Text.Json.Nodes;
using static Server.Api;

namespace Server;

/// <summary>A user's roles, the permission list, mentorship sign-up and its admin list, and push notifications.</summary>
public static class PeopleEndpoints
{
    public static void Map(IEndpointRouteBuilder v1)
    {
        Api.Map(v1, "POST", "/Admin/User/{userId:int}/Role/{roleId:int}", Access.Staff, c => Roles(c, (roles, id) => roles.Union(new[] { id })));
        Api.Map(v1, "DELETE", "/Admin/User/{userId:int}/Role/{roleId:int}", Access.Staff, c => Roles(c, (roles, id) => roles.Where(r => r != id)));
        Api.Map(v1, "GET", "/Admin/Role/Permissions/List", Access.Staff, c => Ok(Json.Array(c.Store["Permission"])));

        Api.Map(v1, "POST", "/Mentor/VisitorMentorShipRegister", Access.User, c =>
        {
            var mentor = c.Store.Find("Mentor", Json.Int(c.Obj["mentorId"]));
            if (mentor == null)
            {
                return NotFound(c);
            }
            if (c.Store["MentorRegister"].Any(r => Json.Int(r["userId"]) == c.UserId && Json.Int(r["mentorId"]) == Json.Int(mentor["id"])))
            {
                return Fail(400, c.T("شما قبلا برای این منتور ثبت نام کرده اید", "You have already signed up with this mentor"));
            }
            var register = Json.Merge(Json.Obj(), c.Obj);
            register["userId"] = c.UserId;
            register["mentorId"] = Json.Copy(mentor["id"]);
            register["createDate"] = Json.Now();
            return Ok(Json.Int(c.Store.Add("MentorRegister", register)["id"]));
        });
        Api.Map(v1, "GET", "/Admin/Mentor/Register/List", Access.Staff, c => Page(c, c.Store["MentorRegister"].Select(r => Register(c, r))));
        Api.Map(v1, "GET", "/Admin/Mentor/Register", Access.Staff, c => c.Store["MentorRegister"]
            .FirstOrDefault(r => Json.Int(r["userId"]) == c.QInt("UserId") && Json.Int(r["mentorId"]) == c.QInt("MentorId")) is JsonObject register
            ? Ok(Register(c, register))
            : NotFound(c));

        Api.Map(v1, "POST", "/Admin/PushNotification/Send", Access.Staff, c =>
        {
            var b = c.Obj;
            if (Json.Empty(b["title_Fa"]) && Json.Empty(b["title_En"]))
            {
                return Fail(400, c.T("عنوان را وارد کنید", "Please enter the title"));
            }
            var notice = Json.Merge(Json.Obj(), b);
            var users = Recipients(c, b["condition"] as JsonObject ?? Json.Obj());
            notice["recipients"] = Json.Array(users);
            notice["sentDate"] = Json.Now();
            c.Store.Add("PushNotification", notice);
            return Ok(c.T($"برای {users.Count} کاربر ارسال شد", $"Sent to {users.Count} users"));
        });
    }

    private static IResult Roles(Ctx c, Func<IEnumerable<int>, int, IEnumerable<int>> change)
    {
        var user = c.Store.Find("User", c.RInt("userId"));
        var role = c.Store.Find("Role", c.RInt("roleId"));
        if (user == null || role == null)
        {
            return NotFound(c);
        }
        user["roles"] = Json.Array(change(Json.Ints(user["roles"]), Json.Int(role["id"]).Value).ToList());
        return Ok(c.T("نقش های کاربر ذخیره شد", "The user's roles were saved"));
    }

    private static JsonObject Register(Ctx c, JsonObject register)
    {
        var view = register.DeepClone().AsObject();
        view["user"] = Users.Brief(c.Store.Find("User", Json.Int(register["userId"])));
        view["mentor"] = Json.Copy(c.Store.Find("Mentor", Json.Int(register["mentorId"])));
        return view;
    }

    /// <summary>The users a notification's condition selects: ticket, role, interests (all or one of), user ids.</summary>
    private static List<int> Recipients(Ctx c, JsonObject condition)
    {
        var ticket = Json.Int(condition["mustHaveTicketId"]) ?? 0;
        var role = Json.Int(condition["mustHaveRoleId"]) ?? 0;
        var all = Json.Ints(condition["mustHaveAllOfTheseInterests"]);
        var any = Json.Ints(condition["mustHaveOneOfTheseInterests"]);
        var ids = Json.Ints(condition["userIds"]);
        return c.Store["User"].Where(u =>
        {
            var interests = Json.Ints(u["profile"]?["interests"]);
            return (ticket == 0 || Json.Ints(u["tickets"]).Contains(ticket)) && (role == 0 || Json.Ints(u["roles"]).Contains(role))
                && all.All(interests.Contains) && (any.Count == 0 || any.Any(interests.Contains)) && (ids.Count == 0 || ids.Contains(Json.Int(u["id"]) ?? 0));
        }).Select(u => Json.Int(u["id"]).Value).ToList();
    }
}
