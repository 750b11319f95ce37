using System.Text.Json.Nodes;
using static Server.Api;

namespace Server;

/// <summary>
/// Forms beyond the generic CRUD: by slug, setting a form's inputs, and submissions (public,
/// the user's own, on behalf of a user, for a ticket) with their admin list.
/// </summary>
public static class FormEndpoints
{
    public static void Map(IEndpointRouteBuilder v1)
    {
        Api.Map(v1, "GET", "/Form", Access.Anyone, c => c.Store["Form"].FirstOrDefault(f => !string.IsNullOrEmpty(c.Q("slug")) && Json.Str(f["slug"]) == c.Q("slug")) is JsonObject form
            ? Ok(Resources.Form(c.Store, form))
            : NotFound(c));
        Api.Map(v1, "PUT", "/Form/{formId:int}/input", Access.Staff, c =>
        {
            if (c.Store.Find("Form", c.RInt("formId")) is not JsonObject form)
            {
                return NotFound(c);
            }
            var ids = c.Body is JsonObject body ? body.Select(p => p.Value).OfType<JsonArray>().FirstOrDefault() : c.Body;
            form["inputIds"] = Json.Array(Json.Ints(ids).Where(id => c.Store.Find("FormInput", id) != null).Distinct());
            return Ok(c.T("اطلاعات با موفقیت ذخیره شد", "Saved"));
        });

        Api.Map(v1, "POST", "/public/Form/{formId:int}/Submit", Access.Anyone, c => Answer(c, c.Store.Find("Form", c.RInt("formId")), c.Body));
        Api.Map(v1, "POST", "/Admin/Form/{formId:int}/Submit", Access.Staff, c =>
        {
            var user = c.Store.Find("User", Json.Int(c.Obj["userId"])) ?? Users.ByMobile(c.Store, Json.Str(c.Obj["mobile"]));
            var onBehalf = new Ctx { Http = c.Http, Store = c.Store, Body = c.Body, User = user };
            return Answer(onBehalf, c.Store.Find("Form", c.RInt("formId")), c.Body as JsonArray ?? c.Obj["inputs"] ?? c.Obj["items"]);
        });
        Api.Map(v1, "POST", "/Form/TicketFillDynamicForm", Access.User, c => c.Store.Find("Form", Json.Int(c.Obj["formId"])) is JsonObject form
            ? Submit(c, form, c.Obj["items"], out var error) is JsonObject submit ? Ok(Json.Int(submit["id"])) : error
            : NotFound(c));
        Api.Map(v1, "GET", "/Ticket/ListUserForm", Access.User, c => Ok(Json.Array(Json.Ints(c.User["tickets"])
            .Select(id => c.Store.Find("Ticket", id)).Where(t => c.Store.Find("Form", Json.Int(t?["formId"])) != null)
            .Select(t => new JsonObject
            {
                ["ticketId"] = Json.Copy(t["id"]),
                ["formId"] = Json.Copy(t["formId"]),
                ["form"] = Resources.Form(c.Store, c.Store.Find("Form", Json.Int(t["formId"]))),
                ["submitted"] = c.Store["Submit"].Any(s => Json.Int(s["userId"]) == c.UserId && Json.Int(s["formId"]) == Json.Int(t["formId"])),
            }))));

        Api.Map(v1, "GET", "/User/Form/Submit/List", Access.User, c =>
        {
            var forms = c.Http.Request.Query["formsId"].Select(v => int.TryParse(v, out var id) ? id : 0).Where(id => id > 0).ToList();
            return Page(c, c.Store["Submit"].Where(s => Json.Int(s["userId"]) == c.UserId && (forms.Count == 0 || forms.Contains(Json.Int(s["formId"]) ?? 0))).Select(s => View(c, s)));
        });
        Api.Map(v1, "GET", "/User/Form/Submit/{id:int}", Access.User, c => Own(c) is JsonObject submit ? Ok(View(c, submit)) : NotFound(c));
        Api.Map(v1, "PUT", "/User/Form/Submit/{id:int}", Access.User, c =>
        {
            if (Own(c) is not JsonObject submit)
            {
                return NotFound(c);
            }
            if (Answers(c, c.Store.Find("Form", Json.Int(submit["formId"])), c.Body as JsonArray ?? c.Obj["inputs"] ?? c.Obj["items"], out var error) is not JsonArray answers)
            {
                return error;
            }
            submit["inputs"] = answers;
            return Ok(new JsonObject { ["id"] = Json.Copy(submit["id"]) });
        });
        Api.Map(v1, "DELETE", "/User/Form/Submit/{id:int}", Access.User, c =>
        {
            if (Own(c) is not JsonObject submit)
            {
                return NotFound(c);
            }
            c.Store["Submit"].Remove(submit);
            return Ok(c.T("با موفقیت حذف شد", "Deleted"));
        });

        Api.Map(v1, "GET", "/Admin/Form/{formId:int}/Submit/List", Access.Staff, c => Page(c, c.Store["Submit"].Where(s => Json.Int(s["formId"]) == c.RInt("formId")).Select(s => View(c, s))));
        Api.Map(v1, "GET", "/Admin/Form/{formId:int}/Submit", Access.Staff, c => c.Store.Find("Submit", c.QInt("submitId")) is JsonObject submit && Json.Int(submit["formId"]) == c.RInt("formId")
            ? Ok(View(c, submit))
            : NotFound(c));
    }

    private static JsonObject Own(Ctx c) => c.Store.Find("Submit", c.Id) is JsonObject submit && Json.Int(submit["userId"]) == c.UserId ? submit : null;

    private static IResult Answer(Ctx c, JsonObject form, JsonNode answers)
    {
        if (form == null)
        {
            return NotFound(c);
        }
        return Submit(c, form, answers, out var error) is JsonObject submit ? Ok(new JsonObject { ["id"] = Json.Copy(submit["id"]) }) : error;
    }

    /// <summary>Stores the answers ([{id, value}]) to the form for the caller, when every required input has one.</summary>
    public static JsonObject Submit(Ctx c, JsonObject form, JsonNode answers, out IResult error)
    {
        if (Answers(c, form, answers, out error) is not JsonArray inputs)
        {
            return null;
        }
        var submit = Json.Obj();
        submit["formId"] = Json.Copy(form["id"]);
        submit["userId"] = c.User == null ? null : c.UserId;
        submit["createDate"] = Json.Now();
        submit["inputs"] = inputs;
        return c.Store.Add("Submit", submit);
    }

    private static JsonArray Answers(Ctx c, JsonObject form, JsonNode answers, out IResult error)
    {
        error = null;
        var inputs = (Resources.Form(c.Store, form)["inputs"] as JsonArray).OfType<JsonObject>().ToList();
        var given = (answers as JsonArray ?? new JsonArray()).OfType<JsonObject>().Where(a => !Json.Empty(a["value"])).ToList();
        var missing = inputs.FirstOrDefault(i => Json.Bool(i["required"]) && !given.Any(a => Json.Int(a["id"]) == Json.Int(i["id"])));
        if (missing != null)
        {
            error = Fail(400, c.T($"«{Json.Str(missing["name_Fa"])}» را وارد کنید", $"Please fill in \"{Json.Str(missing["name_En"] ?? missing["name_Fa"])}\""));
            return null;
        }
        return Json.Array(given.Where(a => inputs.Count == 0 || inputs.Any(i => Json.Int(i["id"]) == Json.Int(a["id"])))
            .Select(a => new JsonObject { ["id"] = Json.Int(a["id"]), ["value"] = Json.Str(a["value"]) }));
    }

    /// <summary>A submission with its user and its form's inputs, each with the value given.</summary>
    public static JsonObject View(Ctx c, JsonObject submit)
    {
        var form = c.Store.Find("Form", Json.Int(submit["formId"]));
        var answers = (submit["inputs"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
        var view = submit.DeepClone().AsObject();
        view["name_Fa"] = Json.Copy(form?["name_Fa"]);
        view["name_En"] = Json.Copy(form?["name_En"]);
        view["user"] = Users.Brief(c.Store.Find("User", Json.Int(submit["userId"])));
        view["inputs"] = form == null ? Json.Array(answers) : Json.Array((Resources.Form(c.Store, form)["inputs"] as JsonArray).OfType<JsonObject>()
            .Select(i => Resources.With(i, "value", Json.Copy(answers.FirstOrDefault(a => Json.Int(a["id"]) == Json.Int(i["id"]))?["value"]))));
        return view;
    }
}
