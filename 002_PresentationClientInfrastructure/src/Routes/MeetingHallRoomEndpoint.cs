/*
 * Admin hall-room routes where Edit, GetById and Remove share one path.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class MeetingHallRoomEndpoint
    {
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall/Room";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall/Room";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall/Room";
        public static string GetAll(int? page, int? size,int? hallId) => $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall/Room/List?page={page}&size={size}&hallId={hallId}";

        /// <summary>
        /// Puts hallId inside the path before a trailing Room segment, whereas GetAll passes hallId
        /// as a query value.
        /// </summary>
        public static string Add(int? hallId) =>
            $"{Url.CoreApi}/v1/fa/Admin/Meeting/Hall/Room/{hallId}/Room";
    }
}
