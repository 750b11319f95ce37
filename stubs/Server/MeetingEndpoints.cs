using System.Text.Json.Nodes;
using static Server.Api;

namespace Server;

/// <summary>Online meetings (mine, join by code), meeting times made automatically, and the admin cancel of an interview time.</summary>
public static class MeetingEndpoints
{
    public static void Map(IEndpointRouteBuilder v1)
    {
        Api.Map(v1, "GET", "/OnlineMeeting/List", Access.User, c => Page(c, c.Store["OnlineMeeting"].Where(m => People(m).Contains(c.UserId)
            || (m["participants"] as JsonArray ?? new JsonArray()).Any(p => Users.ByMobile(c.Store, Json.Str((p as JsonObject)?["phoneNumber"])) == c.User)).Select(m =>
        {
            var view = m.DeepClone().AsObject();
            view["endDate"] ??= Json.Date(m["startDate"]) is DateTime start ? start.AddMinutes(Minutes(m["duration"], m["durationMinutes"]) ?? 0).ToString("s") : null;
            return view;
        })));
        Api.Map(v1, "GET", "/public/OnlineMeeting/Join", Access.Anyone, c =>
        {
            var code = c.Q("code").Trim();
            var meeting = c.Store["OnlineMeeting"].FirstOrDefault(m => code != "" && (Json.Str(m["code"]) == code || Json.Str(m["adminCode"]) == code));
            if (meeting == null)
            {
                return Fail(404, c.T("اتاق یافت نشد", "The room was not found"));
            }
            var name = string.IsNullOrWhiteSpace(c.Q("name")) ? Users.FullName(c.User) : c.Q("name").Trim();
            var url = Json.Str(meeting["url"]) ?? Json.Str(meeting["link"]) ?? "https://meet.expo-portal.example/mu/" + Json.Str(meeting["code"]);
            return Ok(new JsonObject
            {
                ["requireName"] = string.IsNullOrWhiteSpace(name),
                ["url"] = string.IsNullOrWhiteSpace(name) ? null : url + (url.Contains('?') ? "&" : "?") + "name=" + Uri.EscapeDataString(name),
            });
        });

        Api.Map(v1, "POST", "/Admin/Meeting/Time/GenerateAutomatically", Access.Staff, c =>
        {
            var b = c.Obj;
            var length = Minutes(b["duration"], b["durationMinutes"]) ?? 0;
            var pause = Minutes(b["break"], b["breakMinutes"]) ?? 0;
            if (Json.Date(b["start"]) is not DateTime start || Json.Date(b["end"]) is not DateTime end || length <= 0 || start >= end)
            {
                return Fail(400, c.T("زمان شروع، پایان و مدت را درست وارد کنید", "Please enter a start before the end and a duration"));
            }
            var count = 0;
            for (var at = start; at.AddMinutes(length) <= end && count < 1000; at = at.AddMinutes(length + pause), count++)
            {
                var time = Json.Obj();
                time["start"] = at.ToString("s");
                time["end"] = at.AddMinutes(length).ToString("s");
                time["price_Fa"] = Json.Copy(b["price_Fa"]);
                time["price_En"] = Json.Copy(b["price_En"]);
                c.Store.Add("MeetingTime", time);
            }
            return Ok(c.T($"{count} زمان ساخته شد", $"{count} times were made"));
        });

        Api.Map(v1, "DELETE", "/Admin/Interview/Time/{id:int}/Cancel", Access.Staff, c =>
        {
            if (c.Store.Find("InterviewTime", c.Id) is not JsonObject time)
            {
                return NotFound(c);
            }
            Booths.FreeInterview(c.Store, time);
            return Ok(c.T("رزرو لغو شد", "The reservation was cancelled"));
        });
    }

    /// <summary>The users of a meeting: its host and its participants (ids, or objects with userId or id).</summary>
    private static List<int> People(JsonObject meeting)
        => (meeting["participants"] as JsonArray ?? new JsonArray()).Select(p => Json.Int(p is JsonObject o ? o["userId"] ?? o["id"] : p) ?? 0)
            .Concat(Json.Ints(meeting["userIds"])).Append(Json.Int(meeting["userId"]) ?? 0).Append(Json.Int(meeting["hostId"]) ?? 0).ToList();

    /// <summary>Minutes from a "HH:mm:ss" text or from a number of minutes.</summary>
    private static double? Minutes(JsonNode text, JsonNode minutes)
        => Json.Dec(minutes) is decimal m && m > 0 ? (double)m : TimeSpan.TryParse(Json.Str(text), out var span) ? span.TotalMinutes : Json.Dec(text) is decimal d ? (double)d : null;
}
