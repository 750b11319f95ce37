/*
 * Location routes where the four single-item routes share one path, and GetAll's page and size
 * become empty values when null.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class LocationEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Location";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Location";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Location";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Location";

        public static string GetAll(int? page, int? size) =>
            $"{Url.CoreApi}/v1/fa/Location/List?page={page}&size={size}";
    }
}
