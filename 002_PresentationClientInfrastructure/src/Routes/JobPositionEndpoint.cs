/*
 * Admin job-position routes where the four single-item routes share one path, and GetAll's page
 * and size render as empty query values when null.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class JobPositionEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/JobPosition";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/JobPosition";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Admin/JobPosition";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/JobPosition";

        public static string GetAll(int? page, int? size) =>
            $"{Url.CoreApi}/v1/fa/Admin/JobPosition/List?page={page}&size={size}";
    }
}
