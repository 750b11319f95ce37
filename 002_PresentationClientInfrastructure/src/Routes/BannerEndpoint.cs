namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Add, edit, read and remove share one address; the HTTP method and any appended id choose the
    /// action.
    /// </summary>
    public class BannerEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Banner";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Banner";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/Banner";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Banner";
        public static string GetAll(int? page, int? size) => $"https://api.expo-portal.example/v1/fa/Banner/List?page={page}&size={size}";
    }
}
