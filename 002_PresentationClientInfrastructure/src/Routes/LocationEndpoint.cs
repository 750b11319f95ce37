namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// One shared address for all four actions; the HTTP method picks the action.
    /// </summary>
    public class LocationEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Location";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Location";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/Location";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Location";

        public static string GetAll(int? page, int? size) =>
            $"https://api.expo-portal.example/v1/fa/Location/List?page={page}&size={size}";
    }
}
