/*
 * Admin discount-code routes; GetAll escapes name and code, passes hasCapacity and percent as
 * given, and renders any null argument as an empty query value.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class DiscountCodeEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/DiscountCode";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/DiscountCode";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Admin/DiscountCode";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/DiscountCode";
        public static string GetAll(int? page, int? size, string name, string code, string hasCapacity,string percent) => $"{Url.CoreApi}/v1/fa/Admin/DiscountCode/List?page={page}&size={size}&name={Uri.EscapeDataString(name ?? string.Empty)}&code={Uri.EscapeDataString(code ?? string.Empty)}&hasCapacity={hasCapacity}&percent={percent}";
    }
}
