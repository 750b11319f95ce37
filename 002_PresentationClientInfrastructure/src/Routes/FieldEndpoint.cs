/*
 * Booth-type field routes sharing one path for single items; GetAll lists under
 * BoothType/Field/List with an escaped name filter, where a null name sends an empty value.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class FieldEndpoint
    {
        public static string Add = $"{Url.CoreApi}/v1/fa/BoothType/Field";
        public static string Edit = $"{Url.CoreApi}/v1/fa/BoothType/Field";
        public static string GetById = $"{Url.CoreApi}/v1/fa/BoothType/Field";
        public static string Remove = $"{Url.CoreApi}/v1/fa/BoothType/Field";
        public static string GetAll(int? page, int? size, string name) => $"{Url.CoreApi}/v1/fa/BoothType/Field/List?page={page}&size={size}&name={Uri.EscapeDataString(name ?? string.Empty)}";
    }
}
