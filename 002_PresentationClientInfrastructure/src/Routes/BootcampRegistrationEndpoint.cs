namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Writes use the Admin path while reads and the list use the public path.
    /// </summary>
    public class BootcampRegistrationEndpoint
    {
        public static string Add = "https://api.expo-portal.example/v1/fa/Admin/BootcampRegistration";
        public static string Edit = "https://api.expo-portal.example/v1/fa/Admin/BootcampRegistration";
        public static string GetById = "https://api.expo-portal.example/v1/fa/public/BootcampRegistration";
        public static string Remove = "https://api.expo-portal.example/v1/fa/Admin/BootcampRegistration";
        public static string GetAll(int? page, int? size) => $"https://api.expo-portal.example/v1/fa/public/BootcampRegistration/List?page={page}&size={size}";
    }
}
