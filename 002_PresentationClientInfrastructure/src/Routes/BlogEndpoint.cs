/*
 * Blog routes where Add, Edit and Remove use the Admin path, GetById and GetAll use the public
 * path, and GetAll escapes the name filter, sending an empty value for null.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class BlogEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/Blog";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/Blog";
        public static string GetById = $"{Url.CoreApi}/v1/fa/public/Blog";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/Blog";
        public static string GetAll(int? page, int? size, string name) => $"{Url.CoreApi}/v1/fa/public/Blog/List?page={page}&size={size}&name={Uri.EscapeDataString(name ?? string.Empty)}";
    }
}
