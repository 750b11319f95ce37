/*
 * Wrappers that call the global JavaScript functions SwalError and SwalSuccess with a language
 * code and a message, awaiting each call without a return value.
 */
using Microsoft.JSInterop;

namespace Presentation.Client.Helpers
{
    /// <summary>Message boxes shown by wwwroot/js, in the display language.</summary>
    public static class IJsRuntimeExtension
    {
        public static async Task SwalError(this IJSRuntime js, string lan, string message)
            => await js.InvokeVoidAsync("SwalError", lan, message);

        public static async Task SwalSuccess(this IJSRuntime js, string lan, string message)
            => await js.InvokeVoidAsync("SwalSuccess", lan, message);
    }
}
