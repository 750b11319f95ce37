using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// All data of the stand-in, in memory: one list of JSON objects for each collection, each object
/// with a numeric "id". Starts from Data/seed.json. Callers lock the store while they use it.
/// </summary>
public class Store
{
    private readonly Dictionary<string, List<JsonObject>> sets = new(StringComparer.OrdinalIgnoreCase);

    public Store(string seedFile)
    {
        var seed = JsonNode.Parse(File.ReadAllText(seedFile), Json.Insensitive).AsObject();
        foreach (var (name, items) in seed)
        {
            this[name].AddRange(items.AsArray().Select(i => i.DeepClone().AsObject()));
        }
    }

    public List<JsonObject> this[string name]
    {
        get
        {
            if (!sets.TryGetValue(name, out var list))
            {
                sets[name] = list = new List<JsonObject>();
            }
            return list;
        }
    }

    public JsonObject Find(string name, int? id) => id is null ? null : this[name].FirstOrDefault(i => Json.Int(i["id"]) == id);

    /// <summary>Stores the item under the next free id of its collection and returns it.</summary>
    public JsonObject Add(string name, JsonObject item)
    {
        var list = this[name];
        item["id"] = list.Count == 0 ? 1 : list.Max(i => Json.Int(i["id"]) ?? 0) + 1;
        list.Add(item);
        return item;
    }
}
