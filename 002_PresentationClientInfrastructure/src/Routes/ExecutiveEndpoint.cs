/*
 * Executive routes where the four single-item routes share one path, and GetAll's page and size
 * render as empty values when null.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class ExecutiveEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Executive";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Executive";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Executive";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Executive";
        public static string GetAll(int? page, int? size) => $"{Url.CoreApi}/v1/fa/Executive/List?page={page}&size={size}";
    }
}
