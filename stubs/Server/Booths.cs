using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// The exhibitor's booth: its rent option, price, payment policy and the view the pages read.
/// States: 0 form, 101 choose interview, 102 interview booked, 103 rejected, 1 pay, 2 locating,
/// 3 final cost, 4 exhibitors, 5 virtual booth.
/// </summary>
public static class Booths
{
    /// <summary>The booth the user owns or is an exhibitor of.</summary>
    public static JsonObject Mine(Store store, JsonObject user) => user == null ? null : store["Booth"].FirstOrDefault(b =>
        Json.Int(b["userId"]) == Json.Int(user["id"]) || Json.Ints(b["exhibitorIds"]).Contains(Json.Int(user["id"]) ?? 0));

    public static JsonObject Option(Store store, JsonObject booth)
        => store["BoothType"].Where(t => Json.Int(t["id"]) == Json.Int(booth["typeId"]))
            .SelectMany(t => (t["options"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            .FirstOrDefault(o => Json.Int(o["id"]) == Json.Int(booth["rentOptionId"]));

    public static JsonObject Variant(JsonObject option, JsonObject booth)
        => (option?["variants"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().FirstOrDefault(v => Json.Int(v["id"]) == Json.Int(booth["rentOptionVariant"]));

    /// <summary>1 = pay all at once; 2 = prepayment, then locating and the final cost.</summary>
    public static int Policy(Store store, JsonObject booth)
        => Json.Int((Option(store, booth)?["payments"] as JsonArray)?.FirstOrDefault()?["paymentPolicy"]) ?? (Json.Int(booth["rentOptionId"]) == 4 ? 2 : 1);

    public static decimal PricePerMeter(Store store, JsonObject booth) => Json.Dec(Option(store, booth)?["pricePerMeter"]) ?? 0;

    /// <summary>The rent: the option's fixed price, or the variant's meters times the price per meter.</summary>
    public static decimal Price(Store store, JsonObject booth)
    {
        var option = Option(store, booth);
        var variant = Variant(option, booth);
        return Json.Dec(option?["price"]) ?? (Json.Dec(variant?["meter"]) ?? Json.Dec(variant?["meterName_Fa"]) ?? 0) * PricePerMeter(store, booth);
    }

    /// <summary>What the paid first invoices of the booth covered, before discount and tax.</summary>
    public static decimal Covered(Store store, JsonObject booth)
        => store["Invoice"].Where(i => Json.Int(i["boothId"]) == Json.Int(booth["id"]) && Json.Str(i["productType"]) == "Booth" && Json.Int(i["statusId"]) == Payments.Paid)
            .Sum(i => Json.Dec(i["totalPriceNoDiscount"]) ?? 0);

    /// <summary>Frees the interview time of a booth; a booth that had booked it chooses again.</summary>
    public static void FreeInterview(Store store, JsonObject time)
    {
        var booth = store.Find("Booth", Json.Int(time["boothId"]));
        time["boothId"] = null;
        if (booth != null)
        {
            booth["interviewTimeId"] = null;
            if (Json.Int(booth["state"]) == 102)
            {
                booth["state"] = 101;
            }
        }
    }

    /// <summary>BoothResponse and EditBoothResponse in one: numbers that the client reads as int are never null.</summary>
    public static JsonObject View(Store store, JsonObject booth)
    {
        var view = booth.DeepClone().AsObject();
        var option = Option(store, booth)?.DeepClone().AsObject() ?? new JsonObject { ["id"] = 0 };
        option["payments"] ??= new JsonArray();
        option["variants"] ??= new JsonArray();
        var variant = Variant(option, booth);
        view["state"] = Json.Int(booth["state"]) ?? 0;
        view["boothType"] = Json.Int(booth["typeId"]) ?? 0;
        view["country"] = Json.Int(booth["countryId"]) ?? 0;
        view["province"] = Json.Int(booth["provinceId"]);
        view["field"] = Json.Int(booth["boothFieldId"]) ?? 0;
        view["rentOptionId"] = Json.Int(booth["rentOptionId"]) ?? 0;
        view["rentOption"] = option;
        view["variant_Meter"] = Json.Int(booth["variant_Meter"]) ?? Json.Int(variant?["meter"]) ?? 0;
        view["variant_MeterName_Fa"] = Json.Copy(booth["variant_MeterName_Fa"] ?? variant?["meterName_Fa"]) ?? "0";
        view["variant_MeterName_En"] = Json.Copy(booth["variant_MeterName_En"] ?? variant?["meterName_En"]) ?? "0";
        view["variant_RequirePavilionBuild"] = Json.Bool(booth["variant_RequirePavilionBuild"] ?? booth["variantRequirePavilionBuild"]);
        view["finalMeter"] = Json.Int(booth["finalMeter"]) ?? 0;
        view["owner"] = Users.Brief(store.Find("User", Json.Int(booth["userId"])));
        if (booth["virtual"]?.DeepClone().AsObject() is not JsonObject virtualBooth)
        {
            return view;
        }
        virtualBooth["boothId"] = Json.Copy(booth["id"]);
        virtualBooth["logo"] = Json.Copy(booth["logo"]);
        foreach (var list in new[] { "stands", "documents", "videos" })
        {
            virtualBooth[list] ??= new JsonArray();
        }
        view["virtual"] = virtualBooth;
        return view;
    }
}
