/*
 * Page routes with Add, Edit and Remove on the Admin path and GetById and GetAll on the public
 * path; GetAll escapes the name filter and sends empty for null.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class PageEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/Page";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/Page";
        public static string GetById = $"{Url.CoreApi}/v1/fa/public/Page";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/Page";
        public static string GetAll(int? page, int? size, string name) => $"{Url.CoreApi}/v1/fa/public/Page/List?page={page}&size={size}&name={Uri.EscapeDataString(name ?? string.Empty)}";
    }
}
