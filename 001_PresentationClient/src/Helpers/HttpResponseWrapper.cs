/*
 * Pairs a deserialized response body with its success flag and the raw HTTP message.
 */
namespace Presentation.Client.Helpers
{
    public class HttpResponseWrapper<T>
    {
        public bool Success { get; set; }
        public T Response { get; set; }
        public HttpResponseMessage HttpResponseMessage { get; set; }
    }
}
