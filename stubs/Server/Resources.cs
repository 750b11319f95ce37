using System.Text.Json.Nodes;

namespace Server;

/// <summary>The plain resources served by the generic CRUD, each with its read and write base.</summary>
public static class Resources
{
    public static List<Resource> All(Store store) => new()
    {
        new("DiscountCode", "/Admin/DiscountCode", "/Admin/DiscountCode")
        {
            ReadAccess = Access.Staff,
            View = d => With(d, "name", Json.Str(d["name_Fa"]) ?? Json.Str(d["name_En"])),
            Filter = (d, c) => !bool.TryParse(c.Q("hasCapacity"), out var has) || has == HasCapacity(d),
            Check = (d, c) =>
            {
                var code = Json.Str(d["code"])?.Trim();
                d["code"] = code;
                d["usedCapacity"] ??= 0;
                foreach (var key in new[] { "mustHaveBoothTypeId", "mustHaveTicketId", "mustHaveTicketGroupId", "mustHaveRentOptionId" }.Where(k => Json.Int(d[k]) == 0))
                {
                    d[key] = null;
                }
                if (string.IsNullOrEmpty(code))
                {
                    return c.T("کد تخفیف را وارد کنید", "Please enter the code");
                }
                if (Json.Dec(d["percent"]) is not (> 0 and <= 100))
                {
                    return c.T("درصد تخفیف باید بین ۱ و ۱۰۰ باشد", "The percent must be between 1 and 100");
                }
                return store["DiscountCode"].Any(o => Json.Int(o["id"]) != Json.Int(d["id"]) && string.Equals(Json.Str(o["code"]), code, StringComparison.OrdinalIgnoreCase))
                    ? c.T("این کد تخفیف قبلا ثبت شده است", "This code already exists") : null;
            },
        },
        new("BootcampRegistration", "/public/BootcampRegistration", "/Admin/BootcampRegistration"),
        new("Event", "/public/Event", "/Admin/Event"),
        new("Page", "/public/Page", "/Admin/Page"),
        new("Executive", "/Executive", "/Executive"),
        new("Location", "/Location", "/Location"),
        new("Speaker", "/Users/Speaker", "/Users/Speaker")
        {
            View = s => With(With(s, "mobile", Json.Str(s["mobile"])?.TrimStart('+')), "speakerRoleId", Json.Int(s["role"])),
            Check = (s, c) =>
            {
                s["mobile"] = Users.Normalize(Json.Str(s["mobile"]));
                return Json.Empty(s["fullName_Fa"]) && Json.Empty(s["fullName_En"]) ? c.T("نام را وارد کنید", "Please enter the name") : null;
            },
        },
        new("Sponsor", "/Sponsor", "/Admin/Sponsor"),
        new("SponsorCategory", "/SponsorCategory", "/Admin/SponsorCategory"),
        new("Program", "/Program", "/Admin/Programs")
        {
            View = p => Program(store, p),
            Check = (p, c) =>
            {
                var subs = (p["subPrograms"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
                var next = subs.Select(s => Json.Int(s["id"]) ?? 0).DefaultIfEmpty(0).Max() + 1;
                subs.Where(s => (Json.Int(s["id"]) ?? 0) <= 0).ToList().ForEach(s => s["id"] = next++);
                return Json.Empty(p["fullName_Fa"]) && Json.Empty(p["fullName_En"]) ? c.T("نام برنامه را وارد کنید", "Please enter the name") : null;
            },
        },
        new("News", "/public/News", "/Admin/News"),
        new("Faq", "/public/Faq", "/Admin/Faq"),
        new("Ugc", "/public/Ugc", "/Admin/Ugc"),
        new("Snack", "/Admin/Snack", "/Admin/Snack"),
        new("JobPosition", "/Admin/JobPosition", "/Admin/JobPosition"),
        new("Inotex", "/public/Inotex", "/Admin/Inotex"),
        new("Dalsatec", "/public/Dalsatec", "/Admin/Dalsatec"),
        new("Blog", "/public/Blog", "/Admin/Blog"),
        new("Banner", "/Banner", "/Banner"),
        new("BoothType", "/BoothType", "/BoothType")
        {
            View = t => With(t, "options", Json.Array((t["options"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(o =>
                With(With(o, "variants", Json.Copy(o["variants"]) ?? new JsonArray()), "payments", Json.Copy(o["payments"]) ?? new JsonArray())))),
        },
        new("Field", "/BoothType/Field", "/BoothType/Field"),
        new("Ticket", "/Admin/Ticket", "/Admin/Ticket"),
        new("TicketGroup", "/Admin/Ticket/Group", "/Admin/Ticket/Group") { View = g => TicketGroup(store, g) },
        new("TicketPrice", "/Admin/Ticket/{ticketId:int}/Price", "/Admin/Ticket/{ticketId:int}/Price"),
        new("MeetingHall", "/Admin/Meeting/Hall", "/Admin/Meeting/Hall")
        {
            View = h => With(h, "rooms", Json.Array(store["MeetingHallRoom"].Where(r => Json.Int(r["hallId"]) == Json.Int(h["id"])))),
        },
        new("MeetingHallRoom", "/Admin/Meeting/Hall/Room", "/Admin/Meeting/Hall/Room"),
        new("MeetingTime", "/Admin/Meeting/Time", "/Admin/Meeting/Time"),
        new("OnlineMeeting", "/Admin/OnlineMeeting", "/Admin/OnlineMeeting")
        {
            ReadAccess = Access.Staff,
            Check = (m, c) =>
            {
                m["code"] = Json.Str(m["code"]) is string code && code.Trim() != "" ? code : Json.RandomCode();
                return Json.Empty(m["name"]) ? c.T("نام جلسه را وارد کنید", "Please enter the name") : null;
            },
        },
        new("InterviewTime", "/Admin/Interview/Time", "/Admin/Interview/Time")
        {
            ReadAccess = Access.Staff,
            View = t => InterviewTime(store, t),
            Filter = (t, c) => (!bool.TryParse(c.Q("onlyReserved"), out var reserved) || !reserved || t["boothId"] != null)
                && (!bool.TryParse(c.Q("onlyFree"), out var free) || !free || t["boothId"] == null),
            Check = (t, c) =>
            {
                t["code"] = Json.Str(t["code"]) is string code && code.Trim() != "" ? code : Json.RandomCode();
                t["adminJoinCode"] = Json.Str(t["adminJoinCode"]) is string admin && admin.Trim() != "" ? admin : Json.RandomCode();
                return Json.Date(t["start"]) is DateTime start && Json.Date(t["end"]) is DateTime end && start < end
                    ? null : c.T("زمان شروع و پایان را درست وارد کنید", "Please enter a start before the end");
            },
            Deleted = (t, c) => Booths.FreeInterview(store, t),
        },
        new("MentorField", "/MentorField", "/Admin/MentorField"),
        new("Mentor", "/Mentor", "/Admin/Mentor")
        {
            DeleteCheck = (m, c) => store["MentorRegister"].Any(r => Json.Int(r["mentorId"]) == Json.Int(m["id"]))
                ? c.T("این منتور ثبت نام دارد و حذف نمی شود", "This mentor has registrations and cannot be deleted") : null,
        },
        new("Role", "/Admin/Role", "/Admin/Role")
        {
            Check = (r, c) => Json.Empty(r["name"]) ? c.T("نام نقش را وارد کنید", "Please enter the name")
                : store["Role"].Any(o => Json.Int(o["id"]) != Json.Int(r["id"]) && Json.Str(o["name"]) == Json.Str(r["name"])) ? c.T("این نقش وجود دارد", "This role exists") : null,
            Deleted = (r, c) => store["User"].ForEach(u => u["roles"] = Json.Array(Json.Ints(u["roles"]).Where(id => id != Json.Int(r["id"])))),
        },
        new("User", "/Admin/User", "/Admin/User")
        {
            ReadAccess = Access.Staff,
            View = u => Users.View(store, u),
            Check = (u, c) =>
            {
                u["mobile"] = Users.Normalize(Json.Str(u["mobile"]) ?? Json.Str(u["phoneNumber"]) ?? Json.Str(u["userName"]));
                u["userName"] = Json.Str(u["mobile"])?.TrimStart('+');
                u["localMobile"] = Users.Local(u);
                u["roles"] = Json.Array(Json.Ints(u["roles"]));
                u["tickets"] = Json.Array(Json.Ints(u["tickets"]));
                return u["mobile"] == null ? c.T("شماره موبایل را وارد کنید", "Please enter the mobile number")
                    : store["User"].Any(o => Json.Int(o["id"]) != Json.Int(u["id"]) && Json.Str(o["mobile"]) == Json.Str(u["mobile"])) ? c.T("این شماره موبایل قبلا ثبت شده است", "This mobile number is already registered") : null;
            },
        },
        new("Form", "/Public/Form", "/Form") { View = f => Form(store, f) },
        new("FormInput", "/Form/Input", "/Form/Input"),
        new("PushNotification", "/Admin/PushNotification", "/Admin/PushNotification") { ReadAccess = Access.Staff },
    };

    public static JsonObject With(JsonObject item, string key, JsonNode value)
    {
        var copy = item.DeepClone().AsObject();
        copy[key] = value;
        return copy;
    }

    public static bool HasCapacity(JsonObject code) => (Json.Dec(code["usedCapacity"]) ?? 0) < (Json.Dec(code["totalCapacity"]) ?? 0);

    /// <summary>A form with its inputs (by "inputIds", in priority order), as FormResponse.</summary>
    public static JsonObject Form(Store store, JsonObject form)
    {
        var inputs = form["inputIds"] is JsonArray ids
            ? Json.Ints(ids).Select(id => store.Find("FormInput", id)).Where(i => i != null)
            : (form["inputs"] as JsonArray ?? new JsonArray()).OfType<JsonObject>();
        return With(form, "inputs", Json.Array(inputs.OrderBy(i => Json.Int(i["priority"]) ?? 0)));
    }

    /// <summary>The program as its GetById reads it: name_*, executor, and programs with speaker objects.</summary>
    private static JsonObject Program(Store store, JsonObject program)
    {
        var view = program.DeepClone().AsObject();
        view["name_Fa"] = Json.Copy(program["fullName_Fa"] ?? program["name_Fa"]);
        view["name_En"] = Json.Copy(program["fullName_En"] ?? program["name_En"]);
        view["executor"] = Json.Copy(store.Find("Executive", Json.Int(program["executiveId"]))) ?? new JsonObject { ["id"] = Json.Int(program["executiveId"]) };
        view["programs"] = Json.Array((program["subPrograms"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(sub =>
            With(sub, "speakers", Json.Array(Json.Ints(sub["speakers"]).Select(id => Json.Copy(store.Find("Speaker", id)) ?? new JsonObject { ["id"] = id })))));
        view.Remove("subPrograms");
        return view;
    }

    /// <summary>A group with its tickets (id, purchasable, isHidden, names); never a null list.</summary>
    private static JsonObject TicketGroup(Store store, JsonObject group)
        => With(group, "tickets", Json.Array((group["tickets"] as JsonArray ?? new JsonArray()).Select(t =>
        {
            var ticket = t as JsonObject ?? new JsonObject { ["id"] = Json.Int(t) };
            var view = Json.Merge(store.Find("Ticket", Json.Int(ticket["id"]))?.DeepClone().AsObject() ?? Json.Obj(), ticket);
            view["id"] = Json.Int(ticket["id"]);
            view["purchasable"] = Json.Bool(ticket["purchasable"]);
            view["isHidden"] = Json.Bool(ticket["isHidden"]);
            return view;
        })));

    private static JsonObject InterviewTime(Store store, JsonObject time)
    {
        var booth = store.Find("Booth", Json.Int(time["boothId"]));
        var view = With(time, "isReserved", booth != null);
        view["booth"] = booth == null ? null : new JsonObject
        {
            ["id"] = Json.Copy(booth["id"]),
            ["name_Fa"] = Json.Copy(booth["name_Fa"]),
            ["name_En"] = Json.Copy(booth["name_En"]),
            ["owner"] = Users.Brief(store.Find("User", Json.Int(booth["userId"]))),
        };
        return view;
    }
}
