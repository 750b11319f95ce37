/*
 * Stands in for the browser's local storage by keeping key/value pairs in a dictionary for the
 * life of one instance. Typed values are stored as JSON text, so the typed and string accessors
 * share one store: a value written with SetItemAsync can be read raw with GetItemAsStringAsync,
 * and the reverse. Every call finishes synchronously and ignores its cancellation token.
 */
using System.Text.Json;
using Blazored.LocalStorage;

namespace Presentation.Client.Tests;

/// <summary>The browser's local storage, kept in memory for one test.</summary>
public class MemoryLocalStorage : ILocalStorageService
{
    /// <summary>
    /// Web defaults use camelCase property names and case-insensitive matching when reading.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);
    private readonly Dictionary<string, string> _items = new();

    /// <summary>
    /// Added handlers are dropped, so neither event is ever raised.
    /// </summary>
    public event EventHandler<ChangingEventArgs> Changing { add { } remove { } }
    public event EventHandler<ChangedEventArgs> Changed { add { } remove { } }

    public ValueTask ClearAsync(CancellationToken cancellationToken = default) { _items.Clear(); return ValueTask.CompletedTask; }
    public ValueTask<T> GetItemAsync<T>(string key, CancellationToken cancellationToken = default)
        => ValueTask.FromResult(_items.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json, Options) : default);
    public ValueTask<string> GetItemAsStringAsync(string key, CancellationToken cancellationToken = default)
        => ValueTask.FromResult(_items.GetValueOrDefault(key));
    /// <summary>
    /// An index past the end gives null, and positions follow the dictionary's enumeration order.
    /// </summary>
    public ValueTask<string> KeyAsync(int index, CancellationToken cancellationToken = default) => ValueTask.FromResult(_items.Keys.ElementAtOrDefault(index));
    /// <summary>
    /// The keys are copied, so adding or removing items later does not change the list a caller
    /// already holds.
    /// </summary>
    public ValueTask<IEnumerable<string>> KeysAsync(CancellationToken cancellationToken = default) => ValueTask.FromResult<IEnumerable<string>>(_items.Keys.ToList());
    public ValueTask<bool> ContainKeyAsync(string key, CancellationToken cancellationToken = default) => ValueTask.FromResult(_items.ContainsKey(key));
    public ValueTask<int> LengthAsync(CancellationToken cancellationToken = default) => ValueTask.FromResult(_items.Count);
    public ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default) { _items.Remove(key); return ValueTask.CompletedTask; }
    public ValueTask RemoveItemsAsync(IEnumerable<string> keys, CancellationToken cancellationToken = default) { foreach (var key in keys) _items.Remove(key); return ValueTask.CompletedTask; }
    /// <summary>
    /// This overwrites any existing value, and a string is stored with JSON quotes.
    /// </summary>
    public ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default) { _items[key] = JsonSerializer.Serialize(data, Options); return ValueTask.CompletedTask; }
    public ValueTask SetItemAsStringAsync(string key, string data, CancellationToken cancellationToken = default) { _items[key] = data; return ValueTask.CompletedTask; }
}
