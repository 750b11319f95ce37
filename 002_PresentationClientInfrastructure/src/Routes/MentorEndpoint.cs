namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Mentor reads and the list skip the Admin path; writes and registrations use it.
    /// </summary>
    public class MentorEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Admin/Mentor";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Admin/Mentor";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/Mentor";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Admin/Mentor";
        /// <summary>
        /// Registration goes through a separate non-admin address.
        /// </summary>
        public static string Register = $"https://api.expo-portal.example/v1/fa/Mentor/VisitorMentorShipRegister";
        public static string GetMentorRegisterById = $"https://api.expo-portal.example/v1/fa/Admin/Mentor/Register";

        public static string GetAll(int? page, int? size) =>
            $"https://api.expo-portal.example/v1/fa/Mentor/List?page={page}&size={size}";
        public static string GetAllMentorRegisters(int? page, int? size) =>
            $"https://api.expo-portal.example/v1/fa/Admin/Mentor/Register/List?page={page}&size={size}";
    }
}
