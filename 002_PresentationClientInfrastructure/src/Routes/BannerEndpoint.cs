/*
 * Banner routes on Url.CoreApi; the four single-item routes share one path, and GetAll's page and
 * size render as empty values when null.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class BannerEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Banner";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Banner";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Banner";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Banner";
        public static string GetAll(int? page, int? size) => $"{Url.CoreApi}/v1/fa/Banner/List?page={page}&size={size}";
    }
}
