namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Writes and the list use Admin/Programs, while reads by id use the singular Program path.
    /// </summary>
    public class ProgramEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Admin/Programs";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Admin/Programs";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/Program";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Admin/Programs";

        public static string GetAll(int? page, int? size) =>
            $"https://api.expo-portal.example/v1/fa/Admin/Programs/List?page={page}&size={size}";
    }
}
