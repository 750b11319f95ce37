namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Every hall call, the list included, goes through the Admin path.
    /// </summary>
    public class MeetingHallEndpoint
    {
        public static string Add = "https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall";
        public static string Edit = "https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall";
        public static string GetById = "https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall";
        public static string Remove = "https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall";
        public static string GetAll(int? page, int? size) => $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall/List?page={page}&size={size}";
    }
}
