using Microsoft.JSInterop;

namespace Presentation.Client.Infrastructure.Authentication
{
    /// <summary>Plain strings in the browser's local storage, such as the chosen language.</summary>
    public static class IJSRuntimeExtensions
    {
        public static async Task SetInLocalStorage(this IJSRuntime js, string key, string value)
            => await js.InvokeVoidAsync("localStorage.setItem", key, value);

        public static async Task<string> GetFromLocalStorage(this IJSRuntime js, string key)
            => await js.InvokeAsync<string>("localStorage.getItem", key);
    }
}
