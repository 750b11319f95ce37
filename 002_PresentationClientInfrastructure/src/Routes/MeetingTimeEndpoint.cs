/*
 * Admin meeting-time routes; AutoAdd targets a GenerateAutomatically path beside the shared
 * single-item path, and GetAll pages with page and size, which are empty when null.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class MeetingTimeEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Time";
        public static string AutoAdd = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Time/GenerateAutomatically";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Time";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Time";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Time";
        public static string GetAll(int? page, int? size) => $"{Url.CoreApi}/v1/fa/Admin/Meeting/Time/List?page={page}&size={size}";
    }
}
