using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Invoices: their totals (discount, then tax on the rest), and what paying one does to the
/// booth, the exhibitor capacity, the user's tickets and the discount code's capacity.
/// Status ids: 1 Created, 2 Pending (sent to the bank), 3 Failed, 4 Paid.
/// </summary>
public static class Payments
{
    public const int Created = 1;
    public const int Pending = 2;
    public const int Failed = 3;
    public const int Paid = 4;

    public static JsonObject Create(Ctx c, string title, string productType, decimal amount, JsonObject extra)
    {
        var invoice = Json.Merge(Json.Obj(), extra);
        invoice["userId"] = c.UserId;
        invoice["title"] = title;
        invoice["productType"] = productType;
        invoice["createDate"] = Json.Now();
        invoice["paidDate"] = null;
        invoice["statusId"] = Created;
        invoice["totalPriceNoDiscount"] = Math.Round(amount);
        invoice["items"] = new JsonArray(new JsonObject { ["title"] = title, ["price"] = Math.Round(amount), ["discountCode"] = null });
        Totals(c, invoice);
        c.Store.Add("Invoice", invoice);
        if (amount <= 0)
        {
            Pay(c.Store, invoice, "0");
        }
        return invoice;
    }

    public static void Totals(Ctx c, JsonObject invoice)
    {
        var price = Json.Dec(invoice["totalPriceNoDiscount"]) ?? 0;
        var discount = Math.Round(price * (Json.Dec(invoice["discountPercent"]) ?? 0) / 100);
        var tax = Math.Round((price - discount) * TaxPercent(c) / 100);
        invoice["totalDiscount"] = discount;
        invoice["totalPriceAfterDiscount"] = price - discount;
        invoice["totalTax"] = tax;
        invoice["totalPriceAfterDiscountAndTax"] = price - discount + tax;
    }

    public static decimal TaxPercent(Ctx c) => decimal.TryParse(c.Config["Expo:TaxPercent"], out var tax) ? tax : 0;

    /// <summary>The invoice belongs to the user, to the user's booth, or the user is staff.</summary>
    public static bool Visible(Ctx c, JsonObject invoice) => invoice != null && (c.IsStaff || Json.Int(invoice["userId"]) == c.UserId
        || invoice["boothId"] != null && Json.Int(invoice["boothId"]) == Json.Int(Booths.Mine(c.Store, c.User)?["id"]));

    public static void Pay(Store store, JsonObject invoice, string bankResponseId)
    {
        invoice["statusId"] = Paid;
        invoice["paidDate"] = Json.Now();
        invoice["bankResponseId"] = bankResponseId;
        var booth = store.Find("Booth", Json.Int(invoice["boothId"]));
        switch (Json.Str(invoice["productType"]))
        {
            case "Booth" when booth != null:
                booth["state"] = Booths.Policy(store, booth) == 2 ? 2 : 4;
                break;
            case "BoothFinal" when booth != null:
                booth["state"] = 4;
                break;
            case "Exhibitor" when booth != null:
                booth["boughtExhibitors"] = (Json.Int(booth["boughtExhibitors"]) ?? 0) + (Json.Int(invoice["extraCount"]) ?? 0);
                break;
            case "Ticket" when store.Find("User", Json.Int(invoice["userId"])) is JsonObject user:
                user["tickets"] = Json.Array(Json.Ints(user["tickets"]).Union(Json.Ints(invoice["ticketIds"])));
                break;
        }
        if (store.Find("DiscountCode", Json.Int(invoice["discountCodeId"])) is JsonObject code)
        {
            code["usedCapacity"] = (Json.Int(code["usedCapacity"]) ?? 0) + 1;
        }
    }
}
