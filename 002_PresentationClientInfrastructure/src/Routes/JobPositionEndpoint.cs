namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Every call, the list included, goes through the Admin path.
    /// </summary>
    public class JobPositionEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Admin/JobPosition";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Admin/JobPosition";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/Admin/JobPosition";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Admin/JobPosition";

        public static string GetAll(int? page, int? size) =>
            $"https://api.expo-portal.example/v1/fa/Admin/JobPosition/List?page={page}&size={size}";
    }
}
