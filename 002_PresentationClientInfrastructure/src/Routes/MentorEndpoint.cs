/*
 * Mentor routes where Add, Edit and Remove use the Admin path, GetById, GetAll and Register use
 * the path without Admin, and registration reads sit under Admin/Mentor/Register.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class MentorEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/Mentor";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/Mentor";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Mentor";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/Mentor";
        public static string Register = $"{Url.CoreApi}/v1/fa/Mentor/VisitorMentorShipRegister";
        public static string GetMentorRegisterById = $"{Url.CoreApi}/v1/fa/Admin/Mentor/Register";

        public static string GetAll(int? page, int? size) =>
            $"{Url.CoreApi}/v1/fa/Mentor/List?page={page}&size={size}";
        /// <summary>
        /// Lists mentor registrations under Admin, separate from the mentor list GetAll returns.
        /// </summary>
        public static string GetAllMentorRegisters(int? page, int? size) =>
            $"{Url.CoreApi}/v1/fa/Admin/Mentor/Register/List?page={page}&size={size}";
    }
}
