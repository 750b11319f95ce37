using System.Security.Cryptography;
using System.Text.Json.Nodes;
using static Server.Api;

namespace Server;

/// <summary>
/// Invoices, discount codes applied by their rules, the stand-in's bank page, and tickets: the
/// group prices, buying (an invoice) and the user's tickets.
/// </summary>
public static class PaymentEndpoints
{
    public static void Map(IEndpointRouteBuilder v1, IEndpointRouteBuilder root)
    {
        Api.Map(v1, "GET", "/Invoice/{id:int}", Access.User, c => c.Store.Find("Invoice", c.Id) is JsonObject invoice && Payments.Visible(c, invoice) ? Ok(invoice) : NotFound(c));
        Api.Map(v1, "GET", "/User/Invoice/List", Access.User, c => Page(c, c.Store["Invoice"]
            .Where(i => Json.Int(i["userId"]) == c.UserId && (Json.Int(i["statusId"]) == Payments.Paid || Json.Bool(JsonValue.Create(c.Q("includeNotPaid")))))
            .Reverse()));
        Api.Map(v1, "GET", "/Admin/Invoice/Invoice/List", Access.Staff, c => Page(c, c.Store["Invoice"]
            .Where(i => (c.QInt("status") is not int status || Json.Int(i["statusId"]) == status) && (string.IsNullOrWhiteSpace(c.Q("productType")) || Json.Str(i["productType"]) == c.Q("productType")))
            .Reverse()));
        Api.Map(v1, "POST", "/Invoice/{id:int}/Discount/Try", Access.User, Discount);

        Api.Map(v1, "POST", "/Invoice/GetBankUrl", Access.User, c =>
        {
            var invoice = c.Store.Find("Invoice", c.QInt("InvoiceId"));
            if (!Payments.Visible(c, invoice))
            {
                return NotFound(c);
            }
            if (Json.Int(invoice["statusId"]) == Payments.Paid)
            {
                return Fail(400, c.T("این صورتحساب پرداخت شده است", "This invoice is already paid"));
            }
            if (!Uri.TryCreate(c.Q("CallbackUrl"), UriKind.Absolute, out _))
            {
                return Fail(400, c.T("آدرس بازگشت معتبر نیست", "The callback address is not valid"));
            }
            invoice["callbackUrl"] = c.Q("CallbackUrl");
            invoice["statusId"] = Payments.Pending;
            return Ok(new JsonObject { ["bankUrl"] = $"{c.Http.Request.Scheme}://{c.Http.Request.Host}/bank/{Json.Int(invoice["id"])}" });
        });

        // The bank page: sends the browser back to the client's callback as unpaid.
        Api.Map(root, "GET", "/bank/{id:int}", Access.Anyone, c =>
        {
            var invoice = c.Store.Find("Invoice", c.Id);
            if (invoice == null || Json.Empty(invoice["callbackUrl"]))
            {
                return NotFound(c);
            }
            var reference = RandomNumberGenerator.GetInt32(100000000, int.MaxValue).ToString();
            if (Json.Int(invoice["statusId"]) != Payments.Paid)
            {
                invoice["statusId"] = Payments.Failed;
            }
            return Results.Redirect(Json.Str(invoice["callbackUrl"]).Replace("{{isSuccess}}", "0").Replace("{{bankResponseId}}", reference));
        });

        Api.Map(v1, "GET", "/Ticket/List", Access.User, c => Page(c, Json.Ints(c.User["tickets"]).Select(id => c.Store.Find("Ticket", id)).Where(t => t != null)));
        Api.Map(v1, "GET", "/Ticket/ListAll", Access.Anyone, c => Page(c, c.Store["Ticket"]));
        Api.Map(v1, "GET", "/Ticket/Group/{groupId:int}/Price/List", Access.Anyone, c => c.Store.Find("TicketGroup", c.RInt("groupId")) is JsonObject group
            ? Page(c, new[] { new JsonObject { ["ticketGroupId"] = Json.Copy(group["id"]), ["price_Fa"] = GroupPrice(c, group, "price_Fa"), ["price_En"] = GroupPrice(c, group, "price_En") } })
            : NotFound(c));
        Api.Map(v1, "POST", "/Ticket/Buy", Access.User, Buy);
        Api.Map(v1, "POST", "/Admin/Ticket/AssignToUser", Access.Staff, c =>
        {
            var user = c.Store.Find("User", Json.Int(c.Obj["userId"])) ?? Users.ByMobile(c.Store, Json.Str(c.Obj["mobile"]));
            var tickets = Json.Ints(c.Obj["ticketIds"] ?? c.Obj["tickets"]).Where(id => c.Store.Find("Ticket", id) != null).ToList();
            if (user == null || tickets.Count == 0)
            {
                return NotFound(c);
            }
            user["tickets"] = Json.Array(Json.Ints(user["tickets"]).Union(tickets));
            return Ok(c.T("بلیط ها به کاربر داده شد", "The tickets were given to the user"));
        });
    }

    /// <summary>Tickets of a group, each as {id, purchasable}.</summary>
    private static List<(int Id, bool Purchasable)> GroupTickets(JsonObject group)
        => (group["tickets"] as JsonArray ?? new JsonArray()).Select(t => (Json.Int(t is JsonObject o ? o["id"] : t) ?? 0, Json.Bool((t as JsonObject)?["purchasable"]))).ToList();

    /// <summary>The ticket's price (price_Fa or price_En) valid now, from its latest started price period; 0 without one.</summary>
    private static decimal TicketPrice(Ctx c, int ticketId, string currency)
        => Json.Dec(c.Store["TicketPrice"].Where(p => Json.Int(p["ticketId"]) == ticketId
                && (Json.Date(p["startDate"]) ?? DateTime.MinValue) <= DateTime.Now && (Json.Date(p["endDate"]) ?? DateTime.MaxValue) >= DateTime.Now)
            .OrderBy(p => Json.Date(p["startDate"]) ?? DateTime.MinValue).LastOrDefault()?[currency]) ?? 0;

    /// <summary>The group's own price if it has one, else the price of the tickets that come with it.</summary>
    private static decimal GroupPrice(Ctx c, JsonObject group, string currency)
        => Json.Dec(group[currency]) ?? GroupTickets(group).Where(t => !t.Purchasable).Sum(t => TicketPrice(c, t.Id, currency));

    /// <summary>The group's fixed tickets plus the chosen purchasable ones, priced into an invoice.</summary>
    private static IResult Buy(Ctx c)
    {
        if (c.Store.Find("TicketGroup", Json.Int(c.Obj["ticketGroupId"])) is not JsonObject group)
        {
            return NotFound(c);
        }
        var tickets = GroupTickets(group);
        var chosen = Json.Ints(c.Obj["ticketIds"]);
        if (chosen.Any(id => !tickets.Any(t => t.Id == id)))
        {
            return Fail(400, c.T("بلیط انتخاب شده در این گروه نیست", "A chosen ticket is not in this group"));
        }
        var bought = tickets.Where(t => !t.Purchasable || chosen.Contains(t.Id)).ToList();
        var amount = GroupPrice(c, group, "price_Fa") + bought.Where(t => t.Purchasable).Sum(t => TicketPrice(c, t.Id, "price_Fa"));
        var names = string.Join("، ", bought.Select(t => Json.Str(c.Store.Find("Ticket", t.Id)?["name_Fa"])).Where(n => n != null));
        return Ok(Payments.Create(c, $"{Json.Str(group["name_Fa"])} ({names})", "Ticket", amount, new JsonObject
        {
            ["ticketGroupId"] = Json.Copy(group["id"]),
            ["ticketIds"] = Json.Array(bought.Select(t => t.Id)),
        }));
    }

    /// <summary>
    /// Applies a discount code to an unpaid invoice when its rules allow: capacity left, the user
    /// it is limited to, its category (BOOTH or TICKET…) and the booth type, rent option, ticket
    /// or ticket group it requires.
    /// </summary>
    private static IResult Discount(Ctx c)
    {
        var invoice = c.Store.Find("Invoice", c.Id);
        if (!Payments.Visible(c, invoice))
        {
            return NotFound(c);
        }
        var code = c.Store["DiscountCode"].FirstOrDefault(d => string.Equals(Json.Str(d["code"]), c.Q("code").Trim(), StringComparison.OrdinalIgnoreCase));
        var kind = Json.Str(invoice["productType"]);
        var booth = c.Store.Find("Booth", Json.Int(invoice["boothId"]));
        int Need(string key) => Json.Int(code?[key]) ?? 0;
        var category = Json.Str(code?["mustHaveCategory"])?.Trim().ToUpperInvariant() ?? "";
        var error =
            Json.Int(invoice["statusId"]) == Payments.Paid ? c.T("این صورتحساب پرداخت شده است", "This invoice is already paid")
            : code == null ? c.T("کد تخفیف معتبر نیست", "The discount code is not valid")
            : !Resources.HasCapacity(code) ? c.T("ظرفیت این کد تخفیف تمام شده است", "This discount code is used up")
            : Need("mustHaveUserId") > 0 && Need("mustHaveUserId") != Json.Int(invoice["userId"]) ? c.T("این کد تخفیف برای شما نیست", "This discount code is not yours")
            : category == "BOOTH" && booth == null || category.StartsWith("TICKET") && kind != "Ticket" ? c.T("این کد تخفیف برای این خرید نیست", "This discount code is not for this purchase")
            : Need("mustHaveBoothTypeId") > 0 && Need("mustHaveBoothTypeId") != Json.Int(booth?["typeId"])
                || Need("mustHaveRentOptionId") > 0 && Need("mustHaveRentOptionId") != Json.Int(booth?["rentOptionId"])
                || Need("mustHaveTicketId") > 0 && !Json.Ints(invoice["ticketIds"]).Contains(Need("mustHaveTicketId"))
                || Need("mustHaveTicketGroupId") > 0 && Need("mustHaveTicketGroupId") != Json.Int(invoice["ticketGroupId"]) ? c.T("این کد تخفیف برای این خرید نیست", "This discount code is not for this purchase")
            : null;
        if (error != null)
        {
            return Fail(400, error);
        }
        invoice["discountCodeId"] = Json.Copy(code["id"]);
        invoice["discountPercent"] = Json.Copy(code["percent"]);
        foreach (var item in (invoice["items"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
        {
            item["discountCode"] = new JsonObject { ["id"] = Json.Copy(code["id"]), ["code"] = Json.Copy(code["code"]), ["percent"] = Json.Copy(code["percent"]) };
        }
        Payments.Totals(c, invoice);
        if (Json.Dec(invoice["totalPriceAfterDiscountAndTax"]) <= 0)
        {
            Payments.Pay(c.Store, invoice, "0");
        }
        return Ok(new JsonObject { ["isSuccess"] = true, ["invoice"] = invoice.DeepClone() });
    }
}
