namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Writes and reads by id use the Admin path, while the list is public.
    /// </summary>
    public class MentorFieldEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Admin/MentorField";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Admin/MentorField";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/Admin/MentorField";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Admin/MentorField";
        public static string GetAll(int? page, int? size) => $"https://api.expo-portal.example/v1/fa/MentorField/List?page={page}&size={size}";
    }
}
