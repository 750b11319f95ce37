/*
 * Admin meeting-hall routes where the four single-item routes share one path, and GetAll's page
 * and size render as empty values when null.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class MeetingHallEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall";
        public static string GetAll(int? page, int? size) => $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall/List?page={page}&size={size}";
    }
}
