using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Reading of loosely typed JSON: the client sends numbers as numbers or strings, and names in
/// camelCase; these helpers accept both.
/// </summary>
public static class Json
{
    public static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web) { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    public static readonly JsonNodeOptions Insensitive = new() { PropertyNameCaseInsensitive = true };

    public static JsonObject Obj() => new(Insensitive);

    public static JsonNode Copy(JsonNode node) => node?.DeepClone();

    public static JsonNode Parse(string text)
    {
        try
        {
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, Insensitive);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public static int? Int(JsonNode node) => Dec(node) is decimal d ? (int)d : null;

    public static decimal? Dec(JsonNode node)
    {
        var text = node is JsonValue value && value.GetValueKind() == JsonValueKind.Number ? value.ToJsonString() : Str(node as JsonValue);
        return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null;
    }

    public static string Str(JsonNode node) => node switch
    {
        null => null,
        JsonValue v when v.TryGetValue(out string s) => s,
        _ => node.ToJsonString(),
    };

    public static bool Bool(JsonNode node) => node is JsonValue v && (v.TryGetValue(out bool b) ? b : bool.TryParse(Str(v), out b) ? b : Int(v) > 0);

    public static DateTime? Date(JsonNode node) => DateTime.TryParse(Str(node), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;

    public static string Now() => DateTime.Now.ToString("s", CultureInfo.InvariantCulture);

    /// <summary>Numbers of an array, also of nested arrays and of objects by their "id".</summary>
    public static List<int> Ints(JsonNode node) => node switch
    {
        JsonArray a => a.SelectMany(Ints).ToList(),
        JsonObject o => Ints(o["id"]),
        _ => Int(node) is int i ? new List<int> { i } : new List<int>(),
    };

    public static JsonArray Array(IEnumerable<JsonNode> items) => new(items.Select(Copy).ToArray());

    public static JsonArray Array(IEnumerable<int> items) => new(items.Select(i => (JsonNode)i).ToArray());

    /// <summary>Copies every member of the source onto the target, except the id.</summary>
    public static JsonObject Merge(JsonObject target, JsonObject source)
    {
        foreach (var (key, value) in source.ToList())
        {
            if (!string.Equals(key, "id", StringComparison.OrdinalIgnoreCase))
            {
                target[key] = Copy(value);
            }
        }
        return target;
    }

    /// <summary>A random code such as "3fa94c1e", for meeting and join codes.</summary>
    public static string RandomCode() => Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(4)).ToLowerInvariant();

    public static bool Empty(JsonNode node) => string.IsNullOrWhiteSpace(Str(node));
}
