/*
 * Program routes where Add, Edit and Remove use the Admin/Programs path and GetById uses the
 * separate Program path without Admin.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class ProgramEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/Admin/Programs";
        public static string Edit = $"{Url.CoreApi}/v1/fa/Admin/Programs";
        public static string GetById = $"{Url.CoreApi}/v1/fa/Program";
        public static string Remove = $"{Url.CoreApi}/v1/fa/Admin/Programs";

        public static string GetAll(int? page, int? size) =>
            $"{Url.CoreApi}/v1/fa/Admin/Programs/List?page={page}&size={size}";
    }
}
