/*
 * Booth-type routes where the four single-item routes share one path; GetAll escapes the name
 * filter, and a null name, page or size sends an empty value.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class BoothTypeEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/BoothType";
        public static string Edit = $"{Url.CoreApi}/v1/fa/BoothType";
        public static string GetById = $"{Url.CoreApi}/v1/fa/BoothType";
        public static string Remove = $"{Url.CoreApi}/v1/fa/BoothType";
        public static string GetAll(int? page, int? size, string name) => $"{Url.CoreApi}/v1/fa/BoothType/List?page={page}&size={size}&name={Uri.EscapeDataString(name ?? string.Empty)}";
    }
}
