/*
 * OnlineMeeting routes where AddEdit, GetById and Remove share one Admin path and JoinMeeting uses
 * the public path. GetAll lists under Admin, while GetAllMyMeetings uses the list path without
 * Admin.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class MeetingEndpoint
{
    public static string AddEdit = $"{Url.CoreApi}/v1/fa/Admin/OnlineMeeting";
    public static string GetById = $"{Url.CoreApi}/v1/fa/Admin/OnlineMeeting";
    public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/OnlineMeeting";
    public static string JoinMeeting = $"{Url.CoreApi}/v1/fa/public/OnlineMeeting/Join";

    public static string GetAll(int? page, int? size) =>
        $"{Url.CoreApi}/v1/fa/Admin/OnlineMeeting/List?page={page}&size={size}";

    public static string GetAllMyMeetings(int? page, int? size) =>
        $"{Url.CoreApi}/v1/fa/OnlineMeeting/List?page={page}&size={size}";
}
