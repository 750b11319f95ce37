namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// One shared address for add, edit, read and remove; the list takes an optional name filter.
    /// </summary>
    public class BoothTypeEndpoint
    {
        public static string Add = "https://api.expo-portal.example/v1/fa/BoothType";
        public static string Edit = "https://api.expo-portal.example/v1/fa/BoothType";
        public static string GetById = "https://api.expo-portal.example/v1/fa/BoothType";
        public static string Remove = "https://api.expo-portal.example/v1/fa/BoothType";
        public static string GetAll(int? page, int? size, string name) => $"https://api.expo-portal.example/v1/fa/BoothType/List?page={page}&size={size}&name={name}";
    }
}
