/*
 * Every manager funnels its responses through To. It reads the body as text, parses it, and treats
 * an object with a "succeeded" property as a wrapper whose flag must agree with the HTTP status.
 * Failures get a Title from the body or the reason phrase. Successes get Data from the wrapper's
 * "data", or from the whole body when there is no wrapper.
 */
using System.Text.Json;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Extensions
{
    /// <summary>
    /// Turns an API answer into a result. A success carries the value itself, or a wrapper that
    /// holds it under "data" next to "succeeded"; a failure carries a "title" (or "messages") with
    /// the text to show, and its HTTP status.
    /// </summary>
    public static class ResultExtensions
    {
        /// <summary>
        /// Web defaults make property names match case-insensitively, so "Id" or "id" in the body
        /// both fill an Id property.
        /// </summary>
        private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);

        public static async Task<IResult<T>> To<T>(this HttpResponseMessage response)
        {
            // Succeeded starts as true only for a 2xx status.
            var result = new Result<T> { Status = (int)response.StatusCode, Succeeded = response.IsSuccessStatusCode };
            var body = await response.Content.ReadAsStringAsync();
            // An empty or whitespace body gives a default element of kind Undefined, which is
            // neither wrapped nor has data.
            var json = Parse(body);
            var succeeded = default(JsonElement);
            var wrapped = json.ValueKind == JsonValueKind.Object && TryGet(json, "succeeded", out succeeded);
            if (wrapped)
            {
                // The &= means both must hold. A 200 with {"succeeded":false} fails, and a 500
                // with {"succeeded":true} stays failed.
                result.Succeeded &= succeeded.ValueKind == JsonValueKind.True;
            }
            if (!result.Succeeded)
            {
                // For example, {"title":"Invalid mobile"} gives that text as the title, while an
                // empty body gives the reason phrase, such as "Bad Request".
                result.Title = Message(json) ?? response.ReasonPhrase;
                return result;
            }
            var data = json;
            if (wrapped && !TryGet(json, "data", out data))
            {
                // A wrapper without a "data" property is a success with Data left at default.
                return result;
            }
            if (typeof(T) == typeof(string) && data.ValueKind is not (JsonValueKind.String or JsonValueKind.Null or JsonValueKind.Undefined))
            {
                // A string result over non-string JSON keeps the raw text. For example, data
                // {"id":3} gives the string {"id":3}.
                result.Data = (T)(object)data.GetRawText();
            }
            else if (data.ValueKind is not (JsonValueKind.Null or JsonValueKind.Undefined))
            {
                result.Data = data.Deserialize<T>(Options);
            }
            return result;
        }

        public static Task<IResult<T>> ToResult<T>(this HttpResponseMessage response) => response.To<T>();

        /// <summary>
        /// For answers without a value of their own; the server's message, if any, is the data.
        /// </summary>
        public static Task<IResult<string>> ToResult(this HttpResponseMessage response) => response.To<string>();

        private static JsonElement Parse(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
            {
                return default;
            }
            try
            {
                return JsonDocument.Parse(body).RootElement;
            }
            catch (JsonException)
            {
                // Text that is not JSON becomes a JSON string element. It then serves as the
                // failure title or as string data.
                return JsonSerializer.SerializeToElement(body);
            }
        }

        private static bool TryGet(JsonElement json, string name, out JsonElement value)
        {
            foreach (var property in json.EnumerateObject())
            {
                // The first property whose name matches, ignoring case, wins.
                if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    value = property.Value;
                    return true;
                }
            }
            value = default;
            return false;
        }

        private static string Message(JsonElement json)
        {
            if (json.ValueKind == JsonValueKind.String)
            {
                return json.GetString();
            }
            if (json.ValueKind != JsonValueKind.Object)
            {
                return null;
            }
            if (TryGet(json, "title", out var title) && title.ValueKind == JsonValueKind.String)
            {
                return title.GetString();
            }
            if (TryGet(json, "messages", out var messages) && messages.ValueKind == JsonValueKind.Array && messages.GetArrayLength() > 0)
            {
                // Only the first message is used, converted to text whatever its JSON kind.
                return messages[0].ToString();
            }
            return null;
        }
    }
}
