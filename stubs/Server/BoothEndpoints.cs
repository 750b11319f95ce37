/*
 * Registers the booth routes. Registration creates the caller's booth in state 0, and the staged
 * actions go through Step. Submitting the form moves the booth from 0 to 101, choosing an
 * interview time moves it from 101 to 102, and cancelling moves it from 102 back to 101. The two
 * payment routes expect state 1 or 3. Invoice returns the booth's last invoice of a product type
 * unless reuse is off, and otherwise makes one through Payments.Create.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using static Server.Api;

namespace Server;

/// <summary>
/// The exhibitor's own booth and its steps, exhibitors, the virtual booth, similar booths,
/// favourites, the lookups, and the admin booth search, edit and price suggestion.
/// </summary>
public static class BoothEndpoints
{
    public static void Map(IEndpointRouteBuilder v1)
    {
        Api.Map(v1, "GET", "/User/Booth/Mine", Access.User, c => Booths.Mine(c.Store, c.User) is JsonObject booth
            ? Ok(Booths.View(c.Store, booth))
            : Fail(404, c.T("غرفه ای ثبت نشده است", "No booth is registered")));
        Api.Map(v1, "POST", "/Register/Booth", Access.User, Register);

        Api.Map(v1, "GET", "/Register/Booth/DynamicForm", Access.User, c => c.Store.Find("Form", int.TryParse(c.Config["Expo:BoothFormId"], out var id) ? id : null) is JsonObject form
            ? Ok(Resources.Form(c.Store, form))
            : NotFound(c));
        Api.Map(v1, "POST", "/Register/Booth/DynamicForm", Access.User, c => Step(c, 0, booth =>
        {
            var form = c.Store.Find("Form", Json.Int(c.Obj["formId"]) ?? (int.TryParse(c.Config["Expo:BoothFormId"], out var id) ? id : null));
            if (form != null)
            {
                if (FormEndpoints.Submit(c, form, c.Obj["items"], out var error) is not JsonObject submit)
                {
                    return error;
                }
                submit["boothId"] = Json.Copy(booth["id"]);
            }
            booth["state"] = 101;
            return Ok(c.T("اطلاعات با موفقیت ثبت شد", "Saved"));
        }));

        Api.Map(v1, "GET", "/Register/Booth/InterviewDate", Access.User, c =>
        {
            // Free slots have no boothId and start after the local DateTime.Now. freeDays lists
            // each such date once as yyyy/MM/dd, and freeTimes keeps only the queried date when
            // one is given.
            var free = c.Store["InterviewTime"].Where(t => t["boothId"] == null && Json.Date(t["start"]) > DateTime.Now).OrderBy(t => Json.Date(t["start"])).ToList();
            var day = Json.Date(c.Q("date"));
            return Ok(new JsonObject
            {
                ["freeDays"] = Json.Array(free.Select(t => Json.Date(t["start"]).Value.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture)).Distinct().Select(day => (JsonNode)day)),
                ["freeTimes"] = Json.Array(free.Where(t => day == null || Json.Date(t["start"]).Value.Date == day.Value.Date)
                    .Select(t => new JsonObject { ["id"] = Json.Copy(t["id"]), ["start"] = Json.Copy(t["start"]), ["end"] = Json.Copy(t["end"]) })),
            });
        });
        Api.Map(v1, "POST", "/Register/Booth/InterviewDate", Access.User, c => Step(c, 101, booth =>
        {
            var time = c.Store.Find("InterviewTime", c.QInt("id"));
            if (time == null || time["boothId"] != null || Json.Date(time["start"]) <= DateTime.Now)
            {
                return Fail(400, c.T("این زمان قابل انتخاب نیست", "This time cannot be chosen"));
            }
            time["boothId"] = Json.Copy(booth["id"]);
            booth["interviewTimeId"] = Json.Copy(time["id"]);
            booth["state"] = 102;
            return Ok(c.T("زمان جلسه انتخاب شد", "The meeting time was chosen"));
        }));
        Api.Map(v1, "POST", "/Register/Booth/InterviewDate/Cancel", Access.User, c => Step(c, 102, booth =>
        {
            var cancels = Json.Int(booth["interviewCancels"]) ?? 0;
            // The limit comes from Expo:InterviewCancelLimit, or 2 when that is missing. With 2, a
            // booth that has already cancelled twice is refused a third time.
            if (cancels >= (int.TryParse(c.Config["Expo:InterviewCancelLimit"], out var limit) ? limit : 2))
            {
                return Fail(400, c.T("امکان انصراف بیش از دوبار وجود ندارد", "A meeting can be cancelled at most twice"));
            }
            booth["interviewCancels"] = cancels + 1;
            if (c.Store.Find("InterviewTime", Json.Int(booth["interviewTimeId"])) is JsonObject time)
            {
                Booths.FreeInterview(c.Store, time);
            }
            booth["interviewTimeId"] = null;
            booth["state"] = 101;
            return Ok(c.T("جلسه لغو شد", "The meeting was cancelled"));
        }));
        Api.Map(v1, "POST", "/Register/InterviewTime", Access.User, c => Step(c, 102, booth => c.Store.Find("InterviewTime", Json.Int(booth["interviewTimeId"])) is JsonObject time
            ? Ok(new JsonObject { ["time"] = new JsonObject { ["id"] = Json.Copy(time["id"]), ["start"] = Json.Copy(time["start"]), ["end"] = Json.Copy(time["end"]) }, ["code"] = Json.Copy(time["code"]) })
            : NotFound(c)));

        Api.Map(v1, "POST", "/Register/SelectPaymentMethod", Access.User, c => Step(c, 1, booth =>
        {
            var payments = (Booths.Option(c.Store, booth)?["payments"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
            var payment = payments.FirstOrDefault(p => Json.Int(p["id"]) == Json.Int(c.Obj["paymenetId"])) ?? payments.FirstOrDefault();
            // Only policy 2 charges the payment's percent, or 100 when it has none: a price of
            // 1000 at 30 percent gives an invoice of 300. Any other policy charges the full price.
            var percent = Booths.Policy(c.Store, booth) == 2 ? Json.Dec(payment?["percent"]) ?? 100 : 100;
            return Ok(Invoice(c, booth, "Booth", c.T("پیش پرداخت غرفه ", "Booth prepayment ") + Json.Str(booth["name_Fa"]), Booths.Price(c.Store, booth) * percent / 100,
                new JsonObject { ["paymentId"] = Json.Copy(payment?["id"]) }));
        }));
        Api.Map(v1, "POST", "/Register/RequestSecondInvoice", Access.User, c => Step(c, 3, booth =>
        {
            // finalPrice wins; otherwise finalMeter is multiplied by the per-meter price, so 12 at
            // 500 gives 6000. The invoice is that amount less Booths.Covered, never below 0.
            var full = Json.Dec(booth["finalPrice"]) ?? (Json.Dec(booth["finalMeter"]) ?? 0) * Booths.PricePerMeter(c.Store, booth);
            return full <= 0
                ? Fail(400, c.T("هزینه نهایی غرفه هنوز تعیین نشده است", "The final cost is not set yet"))
                : Ok(Invoice(c, booth, "BoothFinal", c.T("هزینه نهایی غرفه ", "Booth final cost ") + Json.Str(booth["name_Fa"]), Math.Max(0, full - Booths.Covered(c.Store, booth)), Json.Obj()));
        }));

        Api.Map(v1, "GET", "/Exhibitor/List", Access.User, c => Booths.Mine(c.Store, c.User) is JsonObject booth ? Page(c, Exhibitors(c, booth)) : NotFound(c));
        Api.Map(v1, "GET", "/Admin/Exhibitor/List", Access.Staff, c => c.Store.Find("Booth", c.QInt("boothId")) is JsonObject booth ? Page(c, Exhibitors(c, booth)) : NotFound(c));
        Api.Map(v1, "GET", "/Exhibitor/Capacity", Access.User, c => Booths.Mine(c.Store, c.User) is JsonObject booth ? Ok(Capacity(c, booth)) : NotFound(c));
        Api.Map(v1, "POST", "/Exhibitor", Access.User, AddExhibitor);
        Api.Map(v1, "DELETE", "/Exhibitor", Access.User, c =>
        {
            var booth = Booths.Mine(c.Store, c.User);
            var ids = Json.Ints(booth?["exhibitorIds"]);
            if (booth == null || !ids.Remove(c.QInt("UserId") ?? 0))
            {
                return NotFound(c);
            }
            booth["exhibitorIds"] = Json.Array(ids);
            return Ok(c.T("غرفه دار حذف شد", "The exhibitor was removed"));
        });
        Api.Map(v1, "POST", "/Exhibitor/BuyExtra", Access.User, c =>
        {
            var count = Json.Int(c.Obj["extraCount"]) ?? 0;
            if (Booths.Mine(c.Store, c.User) is not JsonObject booth)
            {
                return NotFound(c);
            }
            return count <= 0
                ? Fail(400, c.T("تعداد را درست وارد کنید", "Please enter a count above zero"))
                : Ok(Invoice(c, booth, "Exhibitor", c.T($"خرید {count} غرفه دار اضافه", $"{count} extra exhibitors"), count * (decimal.TryParse(c.Config["Expo:ExtraExhibitorPrice"], out var price) ? price : 0),
                    new JsonObject { ["extraCount"] = count }, reuse: false));
        });

        Api.Map(v1, "PUT", "/Booth/{id:int}/Virtual", Access.User, c =>
        {
            var booth = c.Store.Find("Booth", c.Id);
            // && binds before ||, so the booth must exist, and callers who are not staff must own
            // it.
            if (booth == null || !c.IsStaff && Booths.Mine(c.Store, c.User) != booth)
            {
                return NotFound(c);
            }
            var domain = Json.Str(c.Obj["domain"])?.Trim().ToLowerInvariant();
            if (!string.IsNullOrEmpty(domain) && c.Store["Booth"].Any(b => b != booth && Json.Str(b["virtual"]?["domain"]) == domain))
            {
                return Fail(400, c.T("این آدرس غرفه مجازی قبلا انتخاب شده است", "This virtual booth address is taken"));
            }
            var virtualBooth = c.Obj.DeepClone().AsObject();
            virtualBooth["domain"] = domain;
            foreach (var list in new[] { "stands", "documents", "videos" })
            {
                virtualBooth[list] = Json.Array((virtualBooth[list] as JsonArray ?? new JsonArray()).Where(row => !Json.Empty(row?["title_Fa"])));
            }
            booth["virtual"] = virtualBooth;
            return Ok(c.T("اطلاعات با موفقیت ذخیره شد", "Saved"));
        });

        Api.Map(v1, "GET", "/Booth/Similar", Access.User, c =>
        {
            var interests = Json.Ints(c.User["profile"]?["interests"]);
            var mine = Booths.Mine(c.Store, c.User);
            return Page(c, c.Store["Booth"].Where(b => b != mine && Json.Ints(b["interests"]).Intersect(interests).Any())
                .OrderByDescending(b => Json.Ints(b["interests"]).Intersect(interests).Count()).Select(b => Booths.View(c.Store, b)));
        });
        Api.Map(v1, "GET", "/User/Booth/Favorite/List", Access.User, c => Page(c, Json.Ints(c.User["favoriteBooths"])
            .Select(id => c.Store.Find("Booth", id)).Where(b => b != null).Select(b => Booths.View(c.Store, b))));
        Api.Map(v1, "POST", "/User/Booth/{id:int}/Favorite", Access.User, c =>
        {
            if (c.Store.Find("Booth", c.Id) == null)
            {
                return NotFound(c);
            }
            c.User["favoriteBooths"] = Json.Array(Json.Ints(c.User["favoriteBooths"]).Union(new[] { c.Id.Value }));
            return Ok(c.T("به علاقه مندی ها اضافه شد", "Added to favourites"));
        });
        Api.Map(v1, "DELETE", "/User/Booth/{id:int}/Favorite", Access.User, c =>
        {
            c.User["favoriteBooths"] = Json.Array(Json.Ints(c.User["favoriteBooths"]).Where(id => id != c.Id));
            return Ok(c.T("از علاقه مندی ها حذف شد", "Removed from favourites"));
        });

        Api.Map(v1, "GET", "/BoothType/{boothTypeId:int}/Field/List", Access.Anyone, c => Ok(Json.Array(c.Store["Field"].Where(f => Json.Int(f["boothTypeId"]) == c.RInt("boothTypeId")))));
        Api.Map(v1, "GET", "/App/Country/List", Access.Anyone, c => Ok(Json.Array(c.Store["Country"])));
        Api.Map(v1, "GET", "/App/Province/List", Access.Anyone, c => Ok(Json.Array(c.Store["Province"])));
        Api.Map(v1, "GET", "/Interest/List", Access.Anyone, c => Ok(Json.Array(c.Store["Interest"])));

        Api.Map(v1, "GET", "/Admin/Booth/List", Access.Staff, c => Page(c, Search(c)));
        Api.Map(v1, "GET", "/Booth/Search", Access.Anyone, c => Page(c, Search(c)));
        Api.Map(v1, "GET", "/Booth/{id:int}", Access.User, c => c.Store.Find("Booth", c.Id) is JsonObject booth && (c.IsStaff || Booths.Mine(c.Store, c.User) == booth)
            ? Ok(Booths.View(c.Store, booth))
            : NotFound(c));
        Api.Map(v1, "PUT", "/Booth/{id:int}", Access.Staff, c =>
        {
            if (c.Store.Find("Booth", c.Id) is not JsonObject booth)
            {
                return NotFound(c);
            }
            var body = c.Obj.DeepClone().AsObject();
            // A boothFieldId of 0 becomes null. The listed keys are removed so that the body
            // passed to Json.Merge carries none of them.
            if (Json.Int(body["boothFieldId"]) == 0)
            {
                body["boothFieldId"] = null;
            }
            foreach (var key in new[] { "userId", "exhibitorIds", "virtual", "interviewTimeId", "boughtExhibitors", "registerDate" })
            {
                body.Remove(key);
            }
            Json.Merge(booth, body);
            return Ok(c.T("اطلاعات با موفقیت ذخیره شد", "Saved"));
        });
        Api.Map(v1, "GET", "/Booth/Invoices", Access.Staff, c => Ok(Json.Array(c.Store["Invoice"].Where(i => Json.Int(i["boothId"]) == c.QInt("boothId")))));
        Api.Map(v1, "GET", "/Booth/SuggestSecondInvoice", Access.Staff, c =>
        {
            var booth = c.Store["Booth"].FirstOrDefault(b => Json.Int(b["userId"]) == c.QInt("userId"));
            if (booth == null)
            {
                return NotFound(c);
            }
            var perMeter = Booths.PricePerMeter(c.Store, booth);
            var full = (c.QInt("meter") ?? 0) * perMeter;
            var suggestion = new JsonObject { ["totalPriceNoDiscount"] = Math.Max(0, full - Booths.Covered(c.Store, booth)) };
            Payments.Totals(c, suggestion);
            return Ok(new JsonObject { ["pricePerMeter"] = perMeter, ["priceFullMeter"] = full, ["suggestInvoice"] = suggestion });
        });
    }

    /// <summary>Runs the step on the user's booth when the booth is in the given state.</summary>
    private static IResult Step(Ctx c, int state, Func<JsonObject, IResult> step)
    {
        var booth = Booths.Mine(c.Store, c.User);
        if (booth == null)
        {
            return Fail(404, c.T("غرفه ای ثبت نشده است", "No booth is registered"));
        }
        return Json.Int(booth["state"]) == state ? step(booth) : Fail(400, c.T("غرفه در این مرحله نیست", "The booth is not at this step"));
    }

    /// <summary>The booth's last invoice of this kind (so a discount applied to it stays), or a new one.</summary>
    private static object Invoice(Ctx c, JsonObject booth, string kind, string title, decimal amount, JsonObject extra, bool reuse = true)
    {
        var existing = reuse ? c.Store["Invoice"].LastOrDefault(i => Json.Int(i["boothId"]) == Json.Int(booth["id"]) && Json.Str(i["productType"]) == kind) : null;
        if (existing != null)
        {
            return existing;
        }
        extra["boothId"] = Json.Copy(booth["id"]);
        return Payments.Create(c, title, kind, amount, extra);
    }

    private static IResult Register(Ctx c)
    {
        var b = c.Obj;
        if (Booths.Mine(c.Store, c.User) != null)
        {
            return Fail(400, c.T("شما قبلا غرفه ثبت کرده اید", "You have already registered a booth"));
        }
        var booth = Json.Obj();
        foreach (var key in new[] { "language", "logo", "name_Fa", "name_En", "about_Fa", "about_En", "phone", "fax", "address_Fa", "address_En", "webAddress", "email", "variantRequirePavilionBuild" })
        {
            booth[key] = Json.Copy(b[key]);
        }
        foreach (var key in new[] { "countryId", "provinceId", "typeId", "boothFieldId", "rentOptionId", "rentOptionVariant" })
        {
            booth[key] = Json.Int(b[key]);
        }
        booth["interests"] = Json.Array(Json.Ints(b["interests"]));
        var type = c.Store.Find("BoothType", Json.Int(booth["typeId"]));
        var option = type == null ? null : Booths.Option(c.Store, booth);
        var fields = c.Store["Field"].Where(f => Json.Int(f["boothTypeId"]) == Json.Int(booth["typeId"])).ToList();
        // The checks run in this order, and only the first failing one is reported. A variant is
        // needed only when the option lists variants, a field only when the type has fields, and a
        // province only for countryId 1.
        var error =
            Json.Empty(booth["name_Fa"]) && Json.Empty(booth["name_En"]) ? c.T("نام غرفه را وارد کنید", "Please enter the booth name")
            : option == null ? c.T("نوع غرفه و گزینه اجاره را انتخاب کنید", "Please choose the booth type and rent option")
            : (option["variants"] as JsonArray)?.Count > 0 && Booths.Variant(option, booth) == null ? c.T("متراژ را انتخاب کنید", "Please choose the booth size")
            : fields.Count > 0 && !fields.Any(f => Json.Int(f["id"]) == Json.Int(booth["boothFieldId"])) ? c.T("حوزه فعالیت را انتخاب نمایید", "Please select booth field")
            : Json.Int(booth["countryId"]) == 1 && booth["provinceId"] == null ? c.T("لطفا استان را انتخاب نمایید", "Please choose the province")
            : !Json.Bool(b["law"]) ? c.T("لطفا قوانین را بپذیرید", "Please accept the rules")
            : null;
        if (error != null)
        {
            return Fail(400, error);
        }
        booth["userId"] = c.UserId;
        booth["state"] = 0;
        booth["registerDate"] = Json.Now();
        booth["exhibitorIds"] = new JsonArray();
        c.Store.Add("Booth", booth);
        return Ok(c.T("غرفه با موفقیت ثبت شد", "The booth was registered"));
    }

    private static IEnumerable<JsonObject> Exhibitors(Ctx c, JsonObject booth)
        => Json.Ints(booth["exhibitorIds"]).Select(id => Users.Brief(c.Store.Find("User", id))).Where(u => u != null);

    private static JsonObject Capacity(Ctx c, JsonObject booth) => new()
    {
        ["default"] = Json.Int(Booths.Option(c.Store, booth)?["exhibitors"]) ?? (int.TryParse(c.Config["Expo:DefaultExhibitors"], out var d) ? d : 2),
        ["bought"] = Json.Int(booth["boughtExhibitors"]) ?? 0,
        ["assigned"] = Json.Ints(booth["exhibitorIds"]).Count,
    };

    /// <summary>Adds an exhibitor by mobile (a new user when the mobile is unknown), within the capacity.</summary>
    private static IResult AddExhibitor(Ctx c)
    {
        var booth = Booths.Mine(c.Store, c.User);
        if (booth == null)
        {
            return NotFound(c);
        }
        var capacity = Capacity(c, booth);
        // The room is default plus bought. With default 2 and bought 1, a fourth exhibitor is
        // refused once 3 are assigned.
        if (Json.Int(capacity["assigned"]) >= Json.Int(capacity["default"]) + Json.Int(capacity["bought"]))
        {
            return Fail(400, c.T("ظرفیت غرفه داران تکمیل است", "The exhibitor capacity is full"));
        }
        var mobile = Users.Normalize(Json.Str(c.Obj["mobile"]) ?? Json.Str(c.Obj["phoneNumber"]));
        if (mobile == null)
        {
            return Fail(400, c.T("شماره موبایل را وارد کنید", "Please enter the mobile number"));
        }
        var user = Users.ByMobile(c.Store, mobile) ?? Users.Create(c.Store, mobile);
        if (Booths.Mine(c.Store, user) != null)
        {
            return Fail(400, c.T("این کاربر عضو یک غرفه است", "This user already belongs to a booth"));
        }
        foreach (var key in new[] { "fullName_Fa", "fullName_En", "email" })
        {
            user[key] ??= Json.Copy(c.Obj[key]);
        }
        booth["exhibitorIds"] = Json.Array(Json.Ints(booth["exhibitorIds"]).Append(Json.Int(user["id"]).Value));
        return Ok(c.T("غرفه دار اضافه شد", "The exhibitor was added"));
    }

    /// <summary>The admin booth search: name, type, field, province, country, owner, virtual booth and state.</summary>
    private static IEnumerable<JsonObject> Search(Ctx c)
    {
        bool Is(string key, JsonNode value) => c.QInt(key) is not int wanted || Json.Int(value) == wanted;
        // Has passes on a blank query, or else when any value contains the trimmed query, ignoring
        // case. Is passes when the query is not an integer.
        bool Has(string key, params string[] values) => string.IsNullOrWhiteSpace(c.Q(key)) || values.Any(v => v?.Contains(c.Q(key).Trim(), StringComparison.OrdinalIgnoreCase) == true);
        var items = c.Store["Booth"].Where(b =>
        {
            var owner = c.Store.Find("User", Json.Int(b["userId"]));
            return Has("Name", Json.Str(b["name_Fa"]), Json.Str(b["name_En"])) && Is("boothType", b["typeId"]) && Is("field", b["boothFieldId"])
                && Is("province", b["provinceId"]) && Is("country", b["countryId"]) && Is("states", b["state"])
                && Has("ownerMobile", Json.Str(owner?["userName"]), "0" + Json.Str(owner?["userName"])?[2..]) && Has("ownerName", Json.Str(owner?["fullName_Fa"]), Json.Str(owner?["fullName_En"]))
                && (!bool.TryParse(c.Q("containVirtual"), out var hasVirtual) || hasVirtual == !Json.Empty(b["virtual"]?["domain"]));
        }).Select(b => Booths.View(c.Store, b));
        var order = c.Q("orderby");
        if (string.IsNullOrWhiteSpace(order))
        {
            return items;
        }
        // Sorts by the named field first as a number, then as text. A dir starting with desc
        // reverses the result.
        var sorted = items.OrderBy(b => Json.Dec(b[order])).ThenBy(b => Json.Str(b[order]));
        return c.Q("dir").StartsWith("desc", StringComparison.OrdinalIgnoreCase) ? sorted.Reverse() : sorted;
    }
}
