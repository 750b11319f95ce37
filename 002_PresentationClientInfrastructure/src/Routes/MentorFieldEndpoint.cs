/*
 * Mentor-field routes where Add, Edit, GetById and Remove share the Admin path and GetAll lists
 * from the path without Admin.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class MentorFieldEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/MentorField";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/MentorField";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Admin/MentorField";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/MentorField";
        public static string GetAll(int? page, int? size) => $"{Url.CoreApi}/v1/fa/MentorField/List?page={page}&size={size}";
    }
}
