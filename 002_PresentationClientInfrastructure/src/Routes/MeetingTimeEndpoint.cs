namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Automatic generation has its own address; the other actions share one.
    /// </summary>
    public class MeetingTimeEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Time";
        public static string AutoAdd = $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Time/GenerateAutomatically";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Time";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Time";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Time";
        public static string GetAll(int? page, int? size) => $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Time/List?page={page}&size={size}";
    }
}
