namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// One shared address for all four actions; the HTTP method picks the action.
    /// </summary>
    public class ExecutiveEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Executive";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Executive";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/Executive";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Executive";
        public static string GetAll(int? page, int? size) => $"https://api.expo-portal.example/v1/fa/Executive/List?page={page}&size={size}";
    }
}
