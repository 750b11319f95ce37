namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Booth fields sit under the BoothType path; the same address serves add, edit, read and
    /// remove.
    /// </summary>
    public class FieldEndpoint
    {
        public static string Add = "https://api.expo-portal.example/v1/fa/BoothType/Field";
        public static string Edit = "https://api.expo-portal.example/v1/fa/BoothType/Field";
        public static string GetById = "https://api.expo-portal.example/v1/fa/BoothType/Field";
        public static string Remove = "https://api.expo-portal.example/v1/fa/BoothType/Field";
        public static string GetAll(int? page, int? size, string name) => $"https://api.expo-portal.example/v1/fa/BoothType/Field/List?page={page}&size={size}&name={name}";
    }
}
