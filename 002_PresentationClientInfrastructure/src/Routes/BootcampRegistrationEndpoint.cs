/*
 * BootcampRegistration routes split between the Admin path for Add, Edit and Remove and the public
 * path for GetById and GetAll, whose page and size render empty when null.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class BootcampRegistrationEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/BootcampRegistration";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/BootcampRegistration";
        public static string GetById = $"{Url.CoreApi}/v1/fa/public/BootcampRegistration";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/BootcampRegistration";
        public static string GetAll(int? page, int? size) => $"{Url.CoreApi}/v1/fa/public/BootcampRegistration/List?page={page}&size={size}";
    }
}
