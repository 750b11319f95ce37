namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Rooms are listed by hallId in the query but added under the hall id in the path.
    /// </summary>
    public class MeetingHallRoomEndpoint
    {
        public static string Edit = "https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall/Room";
        public static string GetById = "https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall/Room";
        public static string Remove = $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall/Room";
        public static string GetAll(int? page, int? size,int? hallId) => $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall/Room/List?page={page}&size={size}&hallId={hallId}";

        /// <summary>
        /// The hall id sits between two Room segments, e.g. hallId 3 gives Room/3/Room.
        /// </summary>
        public static string Add(int? hallId) =>
            $"https://api.expo-portal.example/v1/fa/Admin/Meeting/Hall/Room/{hallId}/Room";
    }
}
