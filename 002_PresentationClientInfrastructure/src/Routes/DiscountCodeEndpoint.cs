namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Every call here, the list included, goes through the Admin path.
    /// </summary>
    public class DiscountCodeEndpoint
    {
        public static string Add = $"https://api.expo-portal.example/v1/fa/Admin/DiscountCode";
        public static string Edit = $"https://api.expo-portal.example/v1/fa/Admin/DiscountCode";
        public static string GetById = $"https://api.expo-portal.example/v1/fa/Admin/DiscountCode";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Admin/DiscountCode";
        /// <summary>
        /// All filters are always sent; null ones go out as empty values.
        /// </summary>
        public static string GetAll(int? page, int? size, string name, string code, string hasCapacity,string percent) => $"https://api.expo-portal.example/v1/fa/Admin/DiscountCode/List?page={page}&size={size}&name={name}&code={code}&hasCapacity={hasCapacity}&percent={percent}";
    }
}
