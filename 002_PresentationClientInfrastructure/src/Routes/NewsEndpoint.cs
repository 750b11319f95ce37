namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Writes use the Admin path while reads and the list use the public path.
    /// </summary>
    public class NewsEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Admin/News";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Admin/News";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/public/News";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Admin/News";
        public static string GetAll(int? page, int? size, string name)=> $"https://api.expo-portal.example/v1/fa/public/News/List?page={page}&size={size}&name={name}";
    }
}
